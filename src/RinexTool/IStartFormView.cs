/*
 * Start form contract: load and close button events, the dialog result, and Close.
 */
using System;
using System.Windows.Forms;

namespace RinexTool
{
	public interface IStartFormView
	{
		event EventHandler OnButtonLoadBinaryFile;
		event EventHandler OnButtonClose;
		
		DialogResult FormDialogResult { get; set; }
		
		void Close();
	}
}
