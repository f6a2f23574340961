using System;
using System.Windows.Forms;

namespace RinexTool
{
    /// <summary>
    /// About box: the program's name and version, closed by OK.
    /// </summary>
    public class AboutFormView : Form, IAboutFormView
    {
        #region Control ID definitions
        protected System.Windows.Forms.Label label1;
        protected System.Windows.Forms.Label label2;
        protected System.Windows.Forms.Button button1;
        #endregion Control ID definitions

        public AboutFormView()
        {
            InitializeComponent();
            label1.Text = Application.ProductName;
            label2.Text = "Version " + GetType().Assembly.GetName().Version;

            new AboutFormPresenter(this);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(20, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 20);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(20, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(200, 20);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(70, 110);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 30);
            this.button1.TabIndex = 0;
            this.button1.Text = "OK";
            // 
            // AboutFormView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 160);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button1);
            this.Name = "AboutFormView";
            this.Text = "About";
            this.ResumeLayout(false);

        }

        #endregion

        public event EventHandler OnOkButtonClick
        {
            add { button1.Click += value; }
            remove { button1.Click -= value; }
        }
    }
}
