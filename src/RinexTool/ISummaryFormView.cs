/*
 * Contract for the conversion summary form. It raises button, timer-tick and disposal events, and
 * exposes panel visibility, progress bar range and value, a finished flag and the dialog result.
 * It accepts calls to close, refresh the view, and run db_RinexConversionComplete.
 */
using System;
using System.Windows.Forms;

namespace RinexTool
{
	public interface ISummaryFormView
	{
		event EventHandler Button1_Click;
		event EventHandler ButtonStop_Click;
		event EventHandler Timer1_Tick;
		event EventHandler FormDisposed;
		
		bool finishedConversion { get; set; }
		bool panel1_Visible { get; set; }
		bool panel2_Visible { get; set; }
		int progressBar1_Value { get; set; }
		int progressBar1_Minimum { get; set; }
		int progressBar1_Maximum { get; set; }
		
		DialogResult FormDialogResult { get; set; }
		
		void Close();
		void UpdateView();
		void db_RinexConversionComplete();
	}
}
