using System;
using System.Windows.Forms;
using RinexTool.Utilities;

namespace RinexTool
{
    /// <summary>
    /// Displays the Rinex summary form
    /// </summary>
    internal class SummaryFormView : SummaryForm, ISummaryFormView
    {
        /// <summary>
        /// 'Process Rinex' Commence button event
        /// </summary>
        public event EventHandler Button1_Click;
        /// <summary>
        /// 'Process Rinex' Cancel button event
        /// </summary>
        public event EventHandler ButtonStop_Click;
        /// <summary>
        /// Summary form update Timer event
        /// </summary>
        public event EventHandler Timer1_Tick;
        /// <summary>
        /// Summary Form Disposed event
        /// </summary>
        public event EventHandler FormDisposed;

        /// <summary>
        /// Access the main database
        /// </summary>
        private RinexDB db = RinexDB.Instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryFormView"/> class
        /// </summary>
        public SummaryFormView()
        {
            // The presenter is kept alive only through the events it subscribes on this form, so
            // it is created before the buttons and timer are wired.
            new SummaryFormPresenter(this);

            button1.Click           += new System.EventHandler(this.button1_Click);     // Commence processing button click
            buttonStop.Click        += new System.EventHandler(this.buttonStop_Click);  // Cancel processing button click
            this.Disposed           += new System.EventHandler(this.SummaryFormView_Disposed);

            // set timer update for the status bar
            this.timer1.Interval    = 100;
            this.timer1.Enabled     = true;
            this.timer1.Tick        += new System.EventHandler(this.timer1_Tick);
        }

        void SummaryFormView_Disposed(object sender, EventArgs e)
        {
            if (FormDisposed != null)
            {
                FormDisposed(sender, e);
            }
        }

        /// <summary>
        /// Update the view form
        /// </summary>
        public void UpdateView()
        {
            // ensure on main thread
            if (InvokeRequired)
            {
                // BeginInvoke queues the call on the UI thread and returns at once. The caller
                // does not wait for the update to run.
                BeginInvoke(new Invoker(UpdateView));
                return;
            }

            // Completion sets the bar to its maximum whatever progress was reported last.
            progressBar1.Value = progressBar1.Maximum;      // ensure it is at 100%
            timer1.Enabled = false;                         // turn off the status bar timer
            buttonStop.Text = "Ok";                         // change the buttonStop text from Cancel to OK
            label2.Text = "Processing: Complete";           // inform the user of completion
            // finishedConversion is set before the stop handler is raised, so the handler can tell
            // a finished run from a cancel.
            finishedConversion = true;                      // indicate completion to the app
            // Raising the stop event with null sender and args simulates an OK/Cancel press once
            // processing is complete.
            buttonStop_Click(null, null);
        }

        /// <summary>
        /// Rinex conversion has completed so fill in the balance of the fom and provide the user
        /// with a summary of the conversion and a chance to close the form
        /// </summary>
        public void db_RinexConversionComplete()
        {
            // ensure on main thread
            if (InvokeRequired)
            {
                BeginInvoke(new Invoker(db_RinexConversionComplete));
                return;
            }
            // The summary text is filled in before UpdateView raises the stop event.
            textBox1.Text = db.SummaryFileContents;

            UpdateView();
        }

        /// <summary>
        /// Toggle the Rinex conversion completion state      
        /// </summary>
        public bool finishedConversion { get; set; }

        #region Event Handlers

        /// <summary>
        /// Cancel buttonClick event handler
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        void buttonStop_Click(object sender, EventArgs e)
        {
            if (ButtonStop_Click != null)
            {
                ButtonStop_Click(sender, e);
            }
        }

        /// <summary>
        /// Commence buttonClick event handler
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        void button1_Click(object sender, EventArgs e)
        {
            if (Button1_Click != null)
            {
                Button1_Click(sender, e);
            }
        }

        /// <summary>
        /// Timer update function to update the status bar.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        void timer1_Tick(object sender, EventArgs e)
        {
            if (Timer1_Tick != null)
            {
                Timer1_Tick(sender, e);
            }
        }
        #endregion

        #region ISummaryFormView Members

        /// <summary>
        /// Access to the dialog result member
        /// </summary>
        public DialogResult FormDialogResult
        {
            get
            {
                return DialogResult;
            }
            set
            {
                DialogResult = value;
            }
        }

        /// <summary>
        /// Access to panel1.Visible
        /// </summary>
        public bool panel1_Visible
        {
            get
            {
                return panel1.Visible;
            }
            set
            {
                panel1.Visible = value;
            }
        }

        /// <summary>
        /// Access to panel2.Visible
        /// </summary>
        public bool panel2_Visible
        {
            get
            {
                return panel2.Visible;
            }
            set
            {
                panel2.Visible = value;
            }
        }

        /// <summary>
        /// Access to progressbar.Value
        /// </summary>
        public int progressBar1_Value
        {
            get
            {
                return progressBar1.Value;
            }
            set
            {
                progressBar1.Value = value;
            }
        }

        /// <summary>
        /// Access the progressbar.Minimum
        /// </summary>
        public int progressBar1_Minimum
        {
            get
            {
                return progressBar1.Minimum;
            }
            set
            {
                progressBar1.Minimum = value;
            }
        }

        /// <summary>
        /// Access to progress.Maximum
        /// </summary>
        public int progressBar1_Maximum
        {
            get
            {
                return progressBar1.Maximum;
            }
            set
            {
                progressBar1.Maximum = value;
            }
        }

        /// <summary>
        /// Close the form
        /// </summary>
        void ISummaryFormView.Close()
        {
            this.Close();
        }

        /// <summary>
        /// Allow the BeginInvoke to be called for an async style call
        /// </summary>
        private delegate void Invoker();
            #endregion
    }
}
