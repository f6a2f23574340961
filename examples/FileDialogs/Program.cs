using System;
using System.Windows.Forms;
using CustomControls;

namespace FileDialogs
{
    /// <summary>
    /// Shows the device open dialog, then the device save dialog, and prints what each returned.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            OpenFileDialogCEView openDialog = new OpenFileDialogCEView();
            openDialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
            DialogResult openResult = openDialog.ShowDialog();
            Console.WriteLine("Open: " + openResult + " " + openDialog.FileName);

            SaveFileDialogCEView saveDialog = new SaveFileDialogCEView();
            saveDialog.OverwritePrompt = true;
            DialogResult saveResult = saveDialog.ShowDialog();
            Console.WriteLine("Save: " + saveResult + " " + saveDialog.FileName);
        }
    }
}
