/*
 * Drives the main window. Its menu commands create, load and save profiles held in the RinexDB
 * singleton as XML files, and closing a tab or the window first offers to save when the data is
 * marked changed. Each completed save or load moves the process's current directory to the chosen
 * file's folder, and the load dialog then starts there. New profiles go through the shared
 * StartFormView dialog, and both new and loaded profiles end by asking the view to show the
 * configuration control.
 */
using System;
using System.Windows.Forms;
using System.IO;
using CustomControls;
using RinexTool.Properties;

namespace RinexTool
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class MainFormPresenter
    {
        private IMainFormView view;
        private RinexDB db = RinexDB.Instance;

        public MainFormPresenter(IMainFormView View)
        {
            view = View;
            
            view.AboutMenuItemClick += new EventHandler(view_AboutMenuItemClick);
            view.NewProfileMenuItemClick += new EventHandler(view_NewProfileMenuItemClick);
            view.ExitMenuItemClick += new EventHandler(view_ExitMenuItemClick);
            view.LoadProfileMenuItemClick += new EventHandler(view_LoadProfileMenuItemClick);
            view.SaveProfileMenuItemClick += new EventHandler(view_SaveProfileMenuItemClick);
            view.TabPageCloseClick += new EventHandler(view_TabPageCloseClick);
            view.PictureBoxCloseClick += new EventHandler(view_PictureBoxCloseClick);
            view.MainFormCloseClick += new System.ComponentModel.CancelEventHandler(view_MainFormCloseClick);
            view.pictureBoxCloseMouseDown += new EventHandler(view_pictureBoxCloseMouseDown);
            view.pictureBoxCloseMouseUp += new EventHandler(view_pictureBoxCloseMouseUp);
        }

        void view_pictureBoxCloseMouseUp(object sender, EventArgs e)
        {
        }

        void view_pictureBoxCloseMouseDown(object sender, EventArgs e)
        {
        }

        void view_PictureBoxCloseClick(object sender, EventArgs e) {
            view.Close();
        }

        /// <summary>
        /// Unchanged data disposes the selected tab at once. With changes, No closes it without
        /// saving and Cancel keeps it. Yes opens a save dialog: OK writes the profile and then
        /// closes the tab, Cancel keeps the tab, and any other result closes it without saving.
        /// </summary>
        void view_TabPageCloseClick(object sender, EventArgs e) {
            if (db.DataChanged) {
            	DialogResult result = MessageBox.Show("Do you want to save the current profile?","Save Profile",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
            	if (result == DialogResult.Yes) {
            		SaveFileDialog saveFileDialog = new SaveFileDialog();
            		saveFileDialog.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
            		saveFileDialog.FileName = "RinexProfile.xml";

            		DialogResult saveResult = saveFileDialog.ShowDialog();
            		
            		if (saveResult == DialogResult.OK) {
	                 	db.WriteOutDbToXmlFile(saveFileDialog.FileName);
	            		// Moves the current directory to the saved file's folder, so the next load
	            		// dialog opens there.
	            		Directory.SetCurrentDirectory(Path.GetDirectoryName(saveFileDialog.FileName));
	            		view.tabControl_SelectedIndex_Dispose();
            		}
            		else if (saveResult != DialogResult.Cancel) {
            			view.tabControl_SelectedIndex_Dispose();
            		}

            	}
            	else if (result != DialogResult.Cancel) {
            		view.tabControl_SelectedIndex_Dispose();
            	}
            }
            else {
            	view.tabControl_SelectedIndex_Dispose();
            }

        }

        /// <summary>
        /// Prompts only when at least one tab is open and the data has changed. Setting e.Cancel
        /// stops the window closing when the user cancels either the Yes/No/Cancel prompt or the
        /// save dialog; No or a completed save lets it close.
        /// </summary>
        void view_MainFormCloseClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (view.tabControl_TabPages_Count > 0 && db.DataChanged) {
            	DialogResult result = MessageBox.Show("Do you want to save the current profile?","Save Profile",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
            	if (result == DialogResult.Yes) {
            		SaveFileDialog saveFileDialog = new SaveFileDialog();
            		saveFileDialog.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
            		saveFileDialog.FileName = "RinexProfile.xml";

            		DialogResult saveResult = saveFileDialog.ShowDialog();
            		
            		if (saveResult == DialogResult.OK) {
	                 	db.WriteOutDbToXmlFile(saveFileDialog.FileName);
	            		Directory.SetCurrentDirectory(Path.GetDirectoryName(saveFileDialog.FileName));
            		}
            		else if (saveResult == DialogResult.Cancel) {
            			e.Cancel = true;
            		}

            	}
            	else if (result == DialogResult.Cancel) {
            		e.Cancel = true;
            	}
            }

        }

        void view_ExitMenuItemClick(object sender, EventArgs e)
        {
            view.Close();
        }

        void view_NewProfileMenuItemClick(object sender, EventArgs e)
        {
            // Reuses the single StartFormView; only an OK result from it goes on to the
            // configuration view.
            StartFormView startForm = StartFormView.Instance;

            if (startForm.ShowDialog() == DialogResult.OK)
            {
                view.ShowConfigControlView();
            }
        }
        void view_LoadProfileMenuItemClick(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
            // Starts in the current directory, which earlier saves and loads set to the last
            // profile folder.
            openFileDialog.InitialDirectory = Directory.GetCurrentDirectory();
            openFileDialog.FileName = "RinexProfile.xml";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Empties the store before reading. If the read or the view change throws, the
                    // error is shown and the current directory is left unchanged, because
                    // SetCurrentDirectory runs last.
                    db.Clear();
                    db.ReadInXmlFromFile(openFileDialog.FileName);

                    view.ShowConfigControlView();
                    Directory.SetCurrentDirectory(Path.GetDirectoryName(openFileDialog.FileName));
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error: " + ex.Message);
                }
            }           
        }
        void view_SaveProfileMenuItemClick(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
            saveFileDialog.FileName = "RinexProfile.xml";

            DialogResult result = saveFileDialog.ShowDialog();
            
            // A canceled dialog writes nothing and leaves the current directory as is.
            if (result == DialogResult.OK)
            {
                 db.WriteOutDbToXmlFile(saveFileDialog.FileName);
                 Directory.SetCurrentDirectory(Path.GetDirectoryName(saveFileDialog.FileName));
            }
        }
        void view_AboutMenuItemClick(object sender, EventArgs e)
        {            
            // ShowDialog leaves the form undisposed when it closes, so it is disposed explicitly
            // afterwards.
            AboutFormView aboutForm = new AboutFormView();
            aboutForm.ShowDialog();
            aboutForm.Dispose();
        }

    }
}
