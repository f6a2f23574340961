/*
 * Builds the editable settings grid for a RINEX conversion, with each value cell bound by property
 * name to the shared RinexDB singleton, and re-raises its own button, radio-button, disposal and
 * grid-change events as public events for the presenter created in the constructor. The
 * constructor creates the presenter, attaches handlers, adds columns, then rows, then binds the
 * grid, in that order. AddRowsToPropertyControl reads which record types the loaded binary data
 * holds to decide how the frequency row looks and whether the Glonass row is shown, and it also
 * writes a default L1L2Mode back into RinexDB. propertiesControlView1_Bind derives the output file
 * names from the chosen binary file before rebinding, and ShowSummaryForm starts the conversion
 * and shows the modal summary.
 */
using System;
using System.Windows.Forms;
using System.IO;
using CustomControls;

namespace RinexTool
{
    /// <summary>
    /// User control to allow the user to input the set of configuration parameters used to perform the Rinex conversion
    /// </summary>
    public partial class ConfigControlView : ConfigControl, IConfigControlView
    {
        /// <summary>
        /// Button3 Click event
        /// </summary>
        public event EventHandler ProcessRinexClick;
        /// <summary>
        /// CloseButton Click event
        /// </summary>
        public event EventHandler CloseButtonClick;
        /// <summary>
        /// ConfigControl Disposed event
        /// </summary>
        public event EventHandler ControlDisposed;
        /// <summary>
        /// PropertiesControlView ListViewDataChanged event
        /// </summary>
        public event EventHandler PropertiesControlDataChanged;
        /// <summary>
        /// RadioButton RINEX v2 Click event
        /// </summary>
        public event EventHandler RinexConvertTypeChangedV2;
        /// <summary>
        /// RadioButton RINEX v3 Click event
        /// </summary>
        public event EventHandler RinexConvertTypeChangedV3;

        /// <summary>
        /// Instance of RinexDB to allow binding
        /// </summary>
        private RinexDB db = RinexDB.Instance;

        private static object syncRoot = new object();

        /// <summary>
        /// Class constructor
        /// </summary>
        public ConfigControlView()
        {
            // The presenter is not kept in a field, and it receives this view before any handler
            // below is attached and before the grid has any columns or rows.
            new ConfigFormPresenter(this);
            
            this.button3.Click          += new System.EventHandler(this.button3_Click);
            this.buttonClose.Click      += new System.EventHandler(this.buttonClose_Click);
            this.Disposed               += new System.EventHandler(this.ConfigControlView_Disposed);
            // Wrapping an event in a new EventHandler inside its own class copies the subscriber
            // list as it is at this moment, so radio-button clicks only reach handlers already
            // attached when this line runs, such as any the presenter added in its constructor;
            // later subscriptions are not called.
            this.radioButtonRinexV2.Click += new System.EventHandler(this.RinexConvertTypeChangedV2);
            this.radioButtonRinexV3.Click += new System.EventHandler(this.RinexConvertTypeChangedV3);
            // Columns go in before rows, because each row's four items fill the columns in order.
            this.AddColumnsToPropertyControl();
            this.AddRowsToPropertyControl();
            // This first Bind runs before the data-changed handler is attached, so any change
            // event raised while binding does not reach PropertiesControlDataChanged.
            propertiesControlView1.Bind();
            propertiesControlView1.ListViewDataChanged += new System.EventHandler(this.propertiesControlView1_ListViewDataChanged);
        }

        void propertiesControlView1_ListViewDataChanged(object sender, EventArgs e)
        {
            if (PropertiesControlDataChanged != null)
            {
                // The sender passed on is this control, not the grid that raised the change.
                PropertiesControlDataChanged(this, new EventArgs());
            }
        }

        void ConfigControlView_Disposed(object sender, EventArgs e)
        {
            if (ControlDisposed != null)
            {
                // Disposal is forwarded with the original sender and arguments, so subscribers can
                // react to the control going away.
                ControlDisposed(sender, e);
            }
        }

        void buttonClose_Click(object sender, EventArgs e)
        {
            if (CloseButtonClick != null)
            {
                CloseButtonClick(sender, e);
            }
        }

        /// <summary>
        /// Display the initial summary form
        /// </summary>
        public void ShowSummaryForm()
        {
            SummaryFormView summForm = new SummaryFormView();

            // The conversion is started before the dialog appears; the summary form opens with
            // panel1 showing and panel2 hidden.
            db.StartRinexConversionProcess();
            summForm.panel1_Visible = true;
            summForm.panel2_Visible = false;

            // ShowDialog blocks until the form closes, so the code after it runs only once the
            // user has left the summary form.
            if (summForm.ShowDialog() == DialogResult.OK)
            {
                summForm.Close();
            }
            // A closed dialog is not disposed by Close; disposing it detaches its presenter from
            // RinexDB's events.
            summForm.Dispose();
        }

        /// <summary>
        /// Clear or create the rows in the Configuration Parameters list view control 
        /// </summary>
        public void AddRowsToPropertyControl()
        {
            // clear all rows
            this.propertiesControlView1.Rows.Clear();
            // Every row follows the same four-item pattern: a label, a value cell bound to the
            // RinexDB property named by the string, the text for the Required? column and a
            // comment; the row key matches that property name.
            CustomRow r1  = new CustomRow("SiteName");
            r1.Items.Add("Site Name");
            // Text-box value cells write edits straight back to the named RinexDB property through
            // the binding.
            r1.Items.Add(db, "SiteName", EditMode.TextBox, false);
            r1.Items.Add("Yes");
            r1.Items.Add("");

            CustomRow r2  = new CustomRow("SiteNumber");
            r2.Items.Add("Site Number");
            r2.Items.Add(db, "SiteNumber", EditMode.TextBox, false);
            r2.Items.Add("Optional");
            r2.Items.Add("");

            CustomRow r3  = new CustomRow("ObserverName");
            r3.Items.Add("Observer's Name");
            r3.Items.Add(db, "ObserverName", EditMode.TextBox, false);
            r3.Items.Add("Yes");
            r3.Items.Add("");

            CustomRow r4  = new CustomRow("CompanyName");
            r4.Items.Add("Company Name");
            r4.Items.Add(db, "CompanyName", EditMode.TextBox, false);
            r4.Items.Add("Yes");
            r4.Items.Add("");

            CustomRow r5  = new CustomRow("RxSerialNumber");
            r5.Items.Add("Receiver Serial Number");
            r5.Items.Add(db, "RxSerialNumber", EditMode.TextBox, false);
            r5.Items.Add("From File");
            r5.Items.Add("Loaded from Binary Data File");

            CustomRow r6  = new CustomRow("RxType");
            r6.Items.Add("Receiver Type");
            r6.Items.Add(db, "RxType", EditMode.TextBox, false);
            r6.Items.Add("From File");
            r6.Items.Add("Loaded from Binary Data File");

            CustomRow r7  = new CustomRow("RxFirmware");
            r7.Items.Add("Receiver Firmware");
            r7.Items.Add(db, "RxFirmware", EditMode.TextBox, false);
            r7.Items.Add("From File");
            r7.Items.Add("Loaded from Binary Data File");

            CustomRow r8  = new CustomRow("AntSerialNumber");
            r8.Items.Add("Antenna Serial Number");
            r8.Items.Add(db, "AntSerialNumber", EditMode.TextBox, false);
            r8.Items.Add("Yes");
            r8.Items.Add("");

            CustomRow r9  = new CustomRow("AntType");
            r9.Items.Add("Antenna Type");
            // The antenna type can only be one of these fixed strings, held in a drop-down list.
            r9.Items.Add(db, "AntType", EditMode.ComboBoxDropDownList, new string[] {
                "HEMA21           NONE", 
                "HEMA325          NONE",
                "HEMA42           NONE",
                "HEMA52_WB        NONE",
                "HEMS320          NONE"}, false, false);
            r9.Items.Add("Yes");
            r9.Items.Add("");
            
            CustomRow r10 = new CustomRow("ApproxLatitude");
            r10.Items.Add("Approximate Latitude");
            r10.Items.Add(db, "ApproxLatitude", EditMode.TextBox, false);
            r10.Items.Add("Yes");
            r10.Items.Add("Your approximate location - Decimal Degrees");

            CustomRow r11 = new CustomRow("ApproxLongitude");
            r11.Items.Add("Approximate Longitude");
            r11.Items.Add(db, "ApproxLongitude", EditMode.TextBox, false);
            r11.Items.Add("Yes");
            r11.Items.Add("Your approximate location - Decimal Degrees");

            CustomRow r12 = new CustomRow("ApproxHeight");
            r12.Items.Add("Approximate Height");
            r12.Items.Add(db, "ApproxHeight", EditMode.TextBox, false);
            r12.Items.Add("Yes");
            r12.Items.Add("Your approximate location - Meters");

            CustomRow r13 = new CustomRow("AntDeltaHeight");
            r13.Items.Add("Antenna Delta Height (m)");
            r13.Items.Add(db, "AntDeltaHeight", EditMode.TextBox, false);
            r13.Items.Add("Yes");
            r13.Items.Add("Measure from marker to bottom of antenna surface");

            CustomRow r14 = new CustomRow("AntDeltaEast");
            r14.Items.Add("Antenna Delta East (m)");
            r14.Items.Add(db, "AntDeltaEast", EditMode.TextBox, false);
            r14.Items.Add("Yes");
            r14.Items.Add("Eccentricities of antenna center relative to the East marker");

            CustomRow r15 = new CustomRow("AntDeltaNorth");
            r15.Items.Add("Antenna Delta North (m)");
            r15.Items.Add(db, "AntDeltaNorth", EditMode.TextBox, false);
            r15.Items.Add("Yes");
            r15.Items.Add("Eccentricities of antenna center relative to the North marker");

            CustomRow r17 = new CustomRow("DataRate");
            r17.Items.Add("Binary Data Rate (Hz)");
            r17.Items.Add(db, "DataRate", EditMode.TextBox, false);
            r17.Items.Add("No");
            r17.Items.Add("Default is 1 Hz");

            CustomRow r18 = new CustomRow("BinaryFile");
            r18.Items.Add("Binary Data File");
            // The binary input file is picked with an open-file dialog, while the outputs below
            // use save-file dialogs.
            r18.Items.Add(db, "BinaryFile", EditMode.OpenFileDialog, false);
            r18.Items.Add("Yes");
            r18.Items.Add("Input binary file for Rinex conversion");

            CustomRow r19 = new CustomRow("ObsFile");
            r19.Items.Add("Observation File");
            r19.Items.Add(db, "ObsFile", EditMode.SaveFileDialog, false);
            r19.Items.Add("Yes");
            r19.Items.Add("Observation file output");

            CustomRow r20 = new CustomRow("NavFile");
            r20.Items.Add("Navigation File");
            r20.Items.Add(db, "NavFile", EditMode.SaveFileDialog, false);
            r20.Items.Add("Yes");
            r20.Items.Add("Navigation file output");

            CustomRow r21 = new CustomRow("L1L2Mode");
            r21.Items.Add("Data Frequency Selection");
            // The frequency row has four cases: if both record types 76 and 96 are present, an
            // editable drop-down is shown with L1/L2 as the default; with only 96 the row is fixed
            // to L1 ONLY; with only 76 it is fixed to L1/L2; with neither it is fixed to Include
            // All Data. Each case also writes that value into db.L1L2Mode.
            if (db.ContainsBin76 && db.ContainsBin96)
            {
                r21.Items.Add(db, "L1L2Mode", EditMode.ComboBoxDropDownList, new string[] {
                    "",
                    "L1 ONLY",
                    "L1/L2"}, true, false);
                // Each time the rows are rebuilt, any earlier choice in RinexDB is reset to L1/L2.
                db.L1L2Mode = "L1/L2";
                r21.Items.Add("Yes");
            }
            else if (db.ContainsBin96 && !db.ContainsBin76)
            {
                r21.Items.Add("L1 ONLY");
                db.L1L2Mode = "L1 ONLY";
                r21.Items.Add("From File");
            }
            else if (db.ContainsBin76 && !db.ContainsBin96)
            {
                r21.Items.Add("L1/L2");
                db.L1L2Mode = "L1/L2";
                r21.Items.Add("From File");
            }
            else
            {
                // for sound files the no data type is set in the binary file
                r21.Items.Add("Include All Data");
                db.L1L2Mode = "Include All Data";
                r21.Items.Add("From File");
            }
            // This comment item is shared by all four frequency cases, so the row always ends up
            // with four items.
            r21.Items.Add("Option to include or exclude L2 data (if supported by the data in the file)");

            // GLONASS data
            CustomRow r22 = new CustomRow("GlonassNavOutputFile");
            r22.Items.Add("Glonass Navigation Data File");
            r22.Items.Add(db, "GlonassNavOutputFile", EditMode.SaveFileDialog, false);
            r22.Items.Add("Optional");
            r22.Items.Add("Output the Glonass navigation data to a file - leave blank if not needed");

            // add rows to the list view control
            propertiesControlView1.Rows.Add(r1);
            propertiesControlView1.Rows.Add(r2);
            propertiesControlView1.Rows.Add(r3);
            propertiesControlView1.Rows.Add(r4);
            propertiesControlView1.Rows.Add(r5);
            propertiesControlView1.Rows.Add(r6);
            propertiesControlView1.Rows.Add(r7);
            propertiesControlView1.Rows.Add(r8);
            propertiesControlView1.Rows.Add(r9);
            propertiesControlView1.Rows.Add(r10);
            propertiesControlView1.Rows.Add(r11);
            propertiesControlView1.Rows.Add(r12);
            propertiesControlView1.Rows.Add(r13);
            propertiesControlView1.Rows.Add(r14);
            propertiesControlView1.Rows.Add(r15);
            propertiesControlView1.Rows.Add(r17);
            propertiesControlView1.Rows.Add(r18);
            propertiesControlView1.Rows.Add(r19);
            propertiesControlView1.Rows.Add(r20);
            propertiesControlView1.Rows.Add(r21);
            // The Glonass row is always built but only shown when record type 65 or 66 is present;
            // otherwise the grid has no cell for GlonassNavOutputFile and its value in RinexDB
            // stays as it was.
            if (db.ContainsBin65 || db.ContainsBin66)
            {
                // only add the Glonass data if there is data available
                propertiesControlView1.Rows.Add(r22);
            }

            // check the approriate radio button
            if (db.ConvertToRINEX2)
                radioButtonRinexV2.Checked = true;
            else
                radioButtonRinexV3.Checked = true;
        }

        /// <summary>
        /// Bind the file related settings to the Rinex DB for the selected binary file
        /// </summary>
        public void propertiesControlView1_Bind()
        {
            // BinaryFile can hold several paths separated by semicolons; only the first one is
            // used to find the output directory, so "C:\data\a.bin;C:\data\b.bin" gives
            // "C:\data\a.bin".
            string file = db.BinaryFile.Split(";".ToCharArray())[0];
            FileInfo fi = new FileInfo(file);

            // With several input files, the Nav, Obs and Glonass outputs are all set to AUTO. With
            // one file, the Nav and Obs names are the input's directory and base name followed by
            // the current year modulo 100 and an "n" or "o" suffix, for example C:\data\site.bin
            // becomes C:\data\site.YYn and C:\data\site.YYo; the Glonass output is left unchanged.
            if (db.BinaryFile.Contains(";"))
            {
                // When there are multiple Broadcast files available, the Obs and Nav file names
                // are determined by the Broadcast file names, so set them to the appropriate state
                db.NavFile = "AUTO";
                db.ObsFile = "AUTO";
                db.GlonassNavOutputFile = "AUTO";
            }
            else
            {
                // set the NavFile that is created from the source binary data file
                db.NavFile = fi.Directory.FullName + "\\" +
                    Path.GetFileNameWithoutExtension(fi.FullName) + "." +
                    DateTime.Now.Year % 100 + "n";

                // set the ObsFile that is created from the source binary data file
                db.ObsFile = fi.Directory.FullName + "\\" +
                    Path.GetFileNameWithoutExtension(fi.FullName) + "." +
                    (DateTime.Now.Year % 100).ToString() + "o";
            }

            // Rebinding makes the grid show the file names just written into RinexDB.
            propertiesControlView1.Bind();
        }

        /// <summary>
        /// Clear of create the columns in the Configuration Parameters list view control 
        /// </summary>
        public void AddColumnsToPropertyControl()
        {
            // clear the columns
            propertiesControlView1.Columns.Clear();

            // add columns to the list view control
            propertiesControlView1.Columns.Add("SettingColumn", "Setting", "", -1);
            // These three columns and the one above match, in order, the label, bound value,
            // required text and comment that every row adds.
            propertiesControlView1.Columns.Add("ValueColumn", "Value", -1);
            propertiesControlView1.Columns.Add("RequiredColumn", "Required?", -1);
            propertiesControlView1.Columns.Add("CommentsColumn", "Comments", -1);
        }

        /// <summary>
        /// Get and Set text for the 'Process Rinex' button
        /// </summary>
        public string button3_Text
        {
            // The button text is exposed as a plain string so the presenter can relabel the
            // process button without reaching into the control.
            get { return button3.Text; }
            set { button3.Text = value; }
        }

        /// <summary>
        /// Process Rinex button Click event handler
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void button3_Click(object sender, EventArgs e)
        {
            // The sender forwarded is button3 itself, and nothing is raised when no handler has
            // subscribed.
            if (ProcessRinexClick != null)
            {
                ProcessRinexClick(sender, e);
            }
        }
    }
}
