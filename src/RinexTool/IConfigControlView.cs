/*
 * Defines what the configuration control offers ConfigFormPresenter. It raises button, disposal,
 * data-change and RINEX version events, and accepts calls to open the summary form and to fill and
 * rebind its embedded properties control.
 */
using System;

namespace RinexTool
{
    public interface IConfigControlView
    {
        event EventHandler ProcessRinexClick;
        event EventHandler CloseButtonClick;
        event EventHandler ControlDisposed;
        event EventHandler PropertiesControlDataChanged;
        event EventHandler RinexConvertTypeChangedV2;
        event EventHandler RinexConvertTypeChangedV3;

        string button3_Text { get;set; }
        
        void ShowSummaryForm();
        void Dispose();

        void AddRowsToPropertyControl();
        void AddColumnsToPropertyControl();
        void propertiesControlView1_Bind();
    }
}
