/*
 * Defines what the main window offers MainFormPresenter. It raises menu, tab-close and
 * close-picture events, and its closing event carries CancelEventArgs so the presenter can veto
 * the close. It exposes the open tab count, menu and MDI enabling, and the close picture's image,
 * and accepts calls to dispose the selected tab, close, and show the configuration view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RinexTool
{
    public interface IMainFormView
    {
        event EventHandler NewProfileMenuItemClick;
        event EventHandler LoadProfileMenuItemClick;
        event EventHandler SaveProfileMenuItemClick;
        event EventHandler ExitMenuItemClick;
        event EventHandler AboutMenuItemClick;
        event EventHandler TabPageCloseClick;
        event EventHandler PictureBoxCloseClick;
        event System.ComponentModel.CancelEventHandler MainFormCloseClick;
        event EventHandler pictureBoxCloseMouseUp;
        event EventHandler pictureBoxCloseMouseDown;

        bool MdiEnabled { get; set; }
        bool saveMenuItemEnabled { get; set; }

        int tabControl_TabPages_Count { get; }

        Image pictureBoxClose_Image { set; } 
        
        void tabControl_SelectedIndex_Dispose();

        void Close();
        void ShowConfigControlView();        
    }
}
