using System;
using System.IO;
using System.Windows.Forms;

namespace RinexTool
{
    /// <summary>
    /// Start form presenter: "Load Binary File" picks the receiver log for a new profile; "Cancel"
    /// opens none.
    /// </summary>
    public class StartFormPresenter
    {
        IStartFormView view;
        RinexDB db = RinexDB.Instance;

        public StartFormPresenter(IStartFormView View)
        {
            view = View;

            view.OnButtonLoadBinaryFile += new EventHandler(view_OnButtonLoadBinaryFile);
            view.OnButtonClose += new EventHandler(view_OnButtonClose);
        }

        void view_OnButtonLoadBinaryFile(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "All files (*.*)|*.*";
            openFileDialog.InitialDirectory = Directory.GetCurrentDirectory();

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                db.BinaryFile = openFileDialog.FileName;
                view.FormDialogResult = DialogResult.OK;
                view.Close();
            }
        }

        void view_OnButtonClose(object sender, EventArgs e)
        {
            view.FormDialogResult = DialogResult.Cancel;
            view.Close();
        }
    }
}
