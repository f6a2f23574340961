using System;
using System.IO;
using System.Windows.Forms;

namespace CustomControls
{
    public class SaveFileDialogCEPresenter
    {
        ISaveFileDialogCEView view;
        public SaveFileDialogCEPresenter(ISaveFileDialogCEView View)
        {
            view = View;
            view.menuItem1Click += new EventHandler(view_menuItem1Click);
        }

        /// <summary>
        /// Builds the full path from the selected folder node and the typed name; doubled
        /// backslashes from the root node's name are collapsed. Without a typed name the dialog
        /// stays open.
        /// </summary>
        void view_menuItem1Click(object sender, EventArgs e)
        {
            if (view.textBox1_Text == "")
            {
                return;
            }
            view.FileName = view.treeView1_SelectedNode.FullPath.Replace("\\\\","\\") + "\\" + view.textBox1_Text;

            if (view.OverwritePrompt == true)
            {
                if (File.Exists(view.FileName) == true)
                {
                    // Answering No leaves the dialog open so another name can be chosen.
                    if (MessageBox.Show("File " + view.textBox1_Text + " already exists. Do you want to replace it?", "Save As", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        view.DialogResult = DialogResult.OK;
                        view.Close();
                    }
                }
                else
                {
                    view.DialogResult = DialogResult.OK;
                    view.Close();
                }
            }
            else
            {
                view.DialogResult = DialogResult.OK;
                view.Close();
            }
        }
    }
}
