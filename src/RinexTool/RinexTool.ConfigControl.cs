using System.Windows.Forms;

namespace RinexTool
{
    /// <summary>
    /// Configuration tab: the settings grid, the RINEX version choice and the Process Rinex and
    /// Close buttons.
    /// </summary>
    public class ConfigControl : UserControl
    {
        #region Control ID definitions
        protected CustomControls.PropertiesControlView propertiesControlView1;
        protected System.Windows.Forms.Panel panel1;
        protected System.Windows.Forms.RadioButton radioButtonRinexV2;
        protected System.Windows.Forms.RadioButton radioButtonRinexV3;
        protected System.Windows.Forms.Button button3;
        protected System.Windows.Forms.Button buttonClose;
        #endregion Control ID definitions

        public ConfigControl()
        {
            InitializeComponent();
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.propertiesControlView1 = new CustomControls.PropertiesControlView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButtonRinexV2 = new System.Windows.Forms.RadioButton();
            this.radioButtonRinexV3 = new System.Windows.Forms.RadioButton();
            this.button3 = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // propertiesControlView1
            // 
            this.propertiesControlView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertiesControlView1.Name = "propertiesControlView1";
            this.propertiesControlView1.TabIndex = 0;
            // 
            // radioButtonRinexV2
            // 
            this.radioButtonRinexV2.Location = new System.Drawing.Point(6, 8);
            this.radioButtonRinexV2.Name = "radioButtonRinexV2";
            this.radioButtonRinexV2.Size = new System.Drawing.Size(80, 24);
            this.radioButtonRinexV2.TabIndex = 1;
            this.radioButtonRinexV2.Text = "RINEX 2";
            // 
            // radioButtonRinexV3
            // 
            this.radioButtonRinexV3.Location = new System.Drawing.Point(92, 8);
            this.radioButtonRinexV3.Name = "radioButtonRinexV3";
            this.radioButtonRinexV3.Size = new System.Drawing.Size(80, 24);
            this.radioButtonRinexV3.TabIndex = 2;
            this.radioButtonRinexV3.Text = "RINEX 3";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(180, 6);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(110, 28);
            this.button3.TabIndex = 3;
            this.button3.Text = "Process Rinex";
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(296, 6);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(80, 28);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "Close";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonRinexV2);
            this.panel1.Controls.Add(this.radioButtonRinexV3);
            this.panel1.Controls.Add(this.button3);
            this.panel1.Controls.Add(this.buttonClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(400, 40);
            // 
            // ConfigControl
            // 
            this.Controls.Add(this.propertiesControlView1);
            this.Controls.Add(this.panel1);
            this.Name = "ConfigControl";
            this.Size = new System.Drawing.Size(640, 440);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
