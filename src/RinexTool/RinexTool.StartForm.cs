/*
 * A small form with a "Load Binary File" button and a "Cancel" button, both anchored to the top,
 * and an empty main menu. No click handlers are attached here. The buttons are protected fields,
 * so subclasses can reach them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RinexTool
{
    public class StartForm : Form
    {
        #region Control ID definitions
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        protected System.Windows.Forms.Button button2;
        protected System.Windows.Forms.Button button1;
        #endregion Control ID definitions

        public StartForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button2
            // 
            this.button2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.button2.Location = new System.Drawing.Point(47, 144);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(148, 42);
            this.button2.TabIndex = 3;
            this.button2.Text = "Cancel";
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.button1.Location = new System.Drawing.Point(47, 51);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(148, 42);
            this.button1.TabIndex = 2;
            this.button1.Text = "Load Binary File";
            // 
            // StartForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Menu = this.mainMenu1;
            this.Name = "StartForm";
            this.Text = "Load Binary File";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
