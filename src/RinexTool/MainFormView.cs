using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using RinexTool.Utilities;

namespace RinexTool
{
    /// <summary>
    /// View for the main form
    /// </summary>
    public class MainFormView : MainForm, IMainFormView
    {
        /// <summary>
        /// NewProfileMenu Click event
        /// </summary>
        public event EventHandler NewProfileMenuItemClick;
        /// <summary>
        /// LoadProfileMenu Click event
        /// </summary>
        public event EventHandler LoadProfileMenuItemClick;
        /// <summary>
        /// SaveProfileMenu Click event
        /// </summary>
        public event EventHandler SaveProfileMenuItemClick;
        /// <summary>
        /// ExitMenu Click event
        /// </summary>
        public event EventHandler ExitMenuItemClick;
        /// <summary>
        /// AboutMenu Click event
        /// </summary>
        public event EventHandler AboutMenuItemClick;
        /// <summary>
        /// PictureBoxClose Click (displayed on the tab) event
        /// </summary>
        public event EventHandler TabPageCloseClick;
        /// <summary>
        /// PictureBoxClose Click event
        /// </summary>
        public event EventHandler PictureBoxCloseClick;
        /// <summary>
        /// MainForm Close event
        /// </summary>
        public event CancelEventHandler MainFormCloseClick;
        /// <summary>
        /// CloseButton within ConfigControl MouseUp event
        /// </summary>
        public event EventHandler pictureBoxCloseMouseUp;
        /// <summary>
        /// CloseButton within ConfigControl MouseDown event
        /// </summary>
        public event EventHandler pictureBoxCloseMouseDown;
        private ConfigControlView configControl;
        private System.Windows.Forms.TabPage tabPage;

        /// <summary>
        /// Isntance of the RinexDB used for data binding
        /// </summary>
        private RinexDB db = RinexDB.Instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainFormView"/> class.
        /// </summary>
        public MainFormView()
        {
            // The presenter is kept alive only by the event subscriptions it makes on this view.
            new MainFormPresenter(this);

            this.menuItem3.Click += new EventHandler(this.aboutMenuItem_Click);
            this.menuItem4.Click += new EventHandler(this.newProfileItem_Click);
            this.menuItem5.Click += new EventHandler(this.loadProfileMenuItem_Click);
            this.menuItem6.Click += new EventHandler(this.exitMenuItem_Click);
            this.menuItem7.Click += new EventHandler(this.saveProfileMenuItem_Click);
            // Save stays disabled until a configuration tab is shown.
            this.saveMenuItemEnabled = false;

            this.Resize += new EventHandler(MainFormView_Resize);
            this.Closing += new CancelEventHandler(this.MainFormView_Closing);
        }

        void MainFormView_Closing(object sender, CancelEventArgs e)
        {
            if (MainFormCloseClick != null)
            {
                MainFormCloseClick(sender, e);
            }
        }

        void pictureBoxClose_MouseUp(object sender, EventArgs e)
        {
            if (pictureBoxCloseMouseUp != null)
            {
                pictureBoxCloseMouseUp(sender, e);
            }
        }

        void pictureBoxClose_MouseDown(object sender, EventArgs e)
        {
            if (pictureBoxCloseMouseDown != null)
            {
                pictureBoxCloseMouseDown(sender, e);
            }
        }

        /// <summary>
        /// PictureBoxCloseClick (within ConfigControl) handler
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void pictureBoxClose_Click(object sender, EventArgs e)
        {
            if (PictureBoxCloseClick != null)
            {
                PictureBoxCloseClick(sender, e);
            }
        }

        /// <summary>
        /// Main form Resize event handler
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void MainFormView_Resize(object sender, EventArgs e)
        {
            // The tab control is repainted only on maximise, not on other size changes.
            if (this.WindowState == FormWindowState.Maximized)
            {
                tabControl1.Refresh();
            }
        }

        /// <summary>
        /// CloseButton (within ConfigControl) Click handler
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void configControl1_CloseButtonClick(object sender, EventArgs e)
        {
            if (TabPageCloseClick != null)
            {
                TabPageCloseClick(sender, e);
            }
        }

        void configControl1_Disposed(object sender, EventArgs e)
        {
            // disable the 'Save' option in the File Menu
            saveMenuItemEnabled = false;
            // the closed tab and its view are gone; the next profile builds new ones
            configControl = null;
            tabPage = null;
        }

        /// <summary>
        /// ExitMenu Click event handler
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void exitMenuItem_Click(object sender, EventArgs e)
        {
            if (ExitMenuItemClick != null)
            {
                ExitMenuItemClick(sender, e);
            }
        }

        /// <summary>
        /// LoadProfileMenu Click event handler
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void loadProfileMenuItem_Click(object sender, EventArgs e)
        {
            if (LoadProfileMenuItemClick != null)
            {
                LoadProfileMenuItemClick(sender, e);
            }
        }

        /// <summary>
        /// SaveProfileMenu Click event handler
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void saveProfileMenuItem_Click(object sender, EventArgs e)
        {
            if (SaveProfileMenuItemClick != null)
            {
                SaveProfileMenuItemClick(sender, e);
            }
        }

        /// <summary>
        /// NewProfileMenu Click event handler
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void newProfileItem_Click(object sender, EventArgs e)
        {
            if (NewProfileMenuItemClick != null)
            {
                NewProfileMenuItemClick(sender, e);
            }
        }

        /// <summary>
        /// AboutMenu Click event handler
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void aboutMenuItem_Click(object sender, EventArgs e)
        {
            if (AboutMenuItemClick != null)
            {
                AboutMenuItemClick(sender, e);
            }
        }

        #region IMainFormView Members

        /// <summary>
        /// Create a new <see cref="TabPage"/> and display an instance of a <see cref="ConfigControlView"/> object
        /// </summary>
        public void ShowConfigControlView()
        {
            // One ConfigControlView is created and reused until its tab is closed, so the close
            // handler is attached only once per view.
            if (configControl == null)
            {
                configControl = new ConfigControlView();
                configControl.Name = "Configuration";
                configControl.Location = new System.Drawing.Point(0, 0);
                configControl.Dock = System.Windows.Forms.DockStyle.Fill;
                configControl.Visible = true;
                configControl.CloseButtonClick += new EventHandler(configControl1_CloseButtonClick);
                configControl.Disposed += new EventHandler(configControl1_Disposed);
            }
			
            // bind the controls to their Rinex DB propeties
            configControl.propertiesControlView1_Bind();
            if (tabPage == null)
            {
                tabPage = new TabPage();
            }

            // Outside MDI mode, only one tab is ever added. Later calls rebuild the rows in the
            // existing tab instead of adding another.
            if (MdiEnabled || (this.tabControl1.TabPages.Count == 0))
            {
                // enable the 'Save' option in the File Menu
                saveMenuItemEnabled = true;

                // add the config form to the tab
                tabPage.Text = configControl.Name;
                tabPage.Controls.Add(configControl);
                this.tabControl1.TabPages.Add(tabPage);
                // The tab just added is the last one, so selecting Count - 1 brings it to the
                // front.
                tabControl1.SelectedIndex = tabControl1.TabPages.Count - 1;
            }
            else
            {
                // Rebuilding the rows applies the file-dependent frequency and Glonass rows for
                // the newly selected binary file.
                configControl.AddRowsToPropertyControl();
                configControl.propertiesControlView1_Bind();
                this.tabControl1.Refresh();
            }            
        }

        /// <summary>
        /// Access the save menu
        /// </summary>
        public bool saveMenuItemEnabled
        {
            get
            {
                return this.menuItem7.Enabled;
            }
            set
            {
                this.menuItem7.Enabled = value;
            }
        }

        /// <summary>
        /// Get the number of pages in the tab control
        /// </summary>
        public int tabControl_TabPages_Count
        {
            get { return tabControl1.TabPages.Count; }
        }

        /// <summary>
        /// PictureBox image
        /// </summary>
        public Image pictureBoxClose_Image { 
            // Values assigned to this property are discarded.
            set { return; }
        }

        /// <summary>
        /// Toggle the MDI parent/child style
        /// </summary>
        public bool MdiEnabled { get; set; }

        /// <summary>
        /// Close the main form
        /// </summary>
        void IMainFormView.Close()
        {
            this.Close();
        }

        /// <summary>
        /// Dispose of the currently selected tab page
        /// </summary>
        public void tabControl_SelectedIndex_Dispose()
        {
            // Save is disabled before the tab is disposed. SelectedIndex is -1 when no tab exists,
            // and that index throws.
            saveMenuItemEnabled = false;
            // Disposing the page also disposes the controls it holds, which raises the config
            // control's Disposed event. Focus leaves the page first: under Mono, removing the
            // focused page makes the tab control select a page that is gone.
            this.ActiveControl = this.tabControl1;
            this.tabControl1.TabPages[tabControl1.SelectedIndex].Dispose();
        }

        #endregion
    }
}
