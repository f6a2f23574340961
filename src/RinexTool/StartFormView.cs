/*
 * Start dialog form kept as one lazily created instance. It is built under double-checked locking
 * and forgotten again on disposal, so the next access builds a fresh form. The constructor
 * attaches a StartFormPresenter and forwards the two buttons' clicks to the OnButtonLoadBinaryFile
 * and OnButtonClose events.
 */
using System;
using System.Windows.Forms;

namespace RinexTool
{
	public class StartFormView : StartForm, IStartFormView
	{
		public static StartFormView Instance
        {
            get
            {
                // The outer check skips the lock once the form exists. The inner check stops two
                // threads that both saw null from creating two forms.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new StartFormView();
                    }
                }

                return instance;
            }
        }
		
	    protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// Clearing the cached form lets Instance build a new one, since a disposed form can't
			// be shown again.
			instance = null;
		}
		
		private static object syncRoot = new Object();
        /// <summary>
        /// Volatile so a thread reading outside the lock sees the assigned reference.
        /// </summary>
        private static volatile StartFormView instance = null;
		
		#region Events
		
		private EventHandler button2Clicked;
        public event EventHandler OnButtonClose
        {
        	add
            {
            	lock (this) 
                {
                	button2Clicked += value;
            	}
            }
            remove
            {
            	lock (this) 
                {
                	button2Clicked -= value;
            	}
            }
		}
		
		private EventHandler button1Clicked;
		public event EventHandler OnButtonLoadBinaryFile
		{
			add
            {
            	lock (this) 
                {
                	button1Clicked += value;
            	}
            }
            remove
            {
            	lock (this) 
                {
                	button1Clicked -= value;
            	}
            }
		}
		
		#endregion
		
		#region Constructor
		
		public StartFormView()
		{
			new StartFormPresenter(this);
			
			button1.Click += new EventHandler(button1_Click);
			button2.Click += new EventHandler(button2_Click);
		}
		#endregion
		#region Properties

		/// <summary>
		/// Setting DialogResult on a form shown with ShowDialog closes it with that result.
		/// </summary>
		public DialogResult FormDialogResult {
			get {
				return this.DialogResult;
			}
			set {
				this.DialogResult = value;
			}
		}
		#endregion

		private void button1_Click(object sender, EventArgs e)
		{
			if (button1Clicked != null)
				button1Clicked(sender, e);
		}
		void button2_Click(object sender, EventArgs e)
		{
			if (button2Clicked != null)
				button2Clicked(sender, e);
		}		
		void InitializeComponent()
		{
			this.SuspendLayout();
			this.ResumeLayout(false);
		}
		private void button1_Click_1(object sender, EventArgs e)
		{
		
		}
		
		#region Interface
		
		void IStartFormView.Close() {
			this.Close();
		}
		
		#endregion
	}
}
