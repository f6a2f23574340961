using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;

namespace CustomControls
{
    public class OpenFileDialogCEPresenter
    {
        private IOpenFileDialogCEView view;

        /// <summary>
        /// Presenter for a dialog to allow the user to browse the device for a file
        /// </summary>
        /// <param name="View">interface to the view</param>
        public OpenFileDialogCEPresenter(IOpenFileDialogCEView View)
        {
            view = View;
            view.menuItem1Click += new EventHandler(view_menuItem1Click);
        }

        /// <summary>
        /// Ok button click handler
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The e</param>
        public void view_menuItem1Click(object sender, EventArgs e)
        {
            // The tree path may contain doubled separators, which are collapsed before the typed
            // file name is appended. An empty text box yields a path ending in a separator.
            view.FileName = view.treeView1_SelectedNode.FullPath.Replace(@"\\", @"\") + @"\" + view.textBox1_Text;

            // The existence check runs only for open-style use. For save-style use, any typed name
            // is accepted, including a file that does not exist yet.
            if (view.CheckFileExists)
            {
                if (!File.Exists(view.FileName))
                {
                    MessageBox.Show(@"File " + view.textBox1_Text + @" does not exist. Cannot open file.", "Open",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    // The dialog stays open with no result set, so the user can correct the name.
                    return;
                }
                else
                {
                    view.DialogResult = DialogResult.OK;
                    view.Close();
                }
            }
            else
            {   // (view.CheckFileExists == false)
                // As in the save dialog, without a typed name the dialog stays open.
                if (view.textBox1_Text != "")
                {
                    view.DialogResult = DialogResult.OK;
                    view.Close();
                }
            }
        }
    }
}
