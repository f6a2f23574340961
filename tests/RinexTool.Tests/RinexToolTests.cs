/*
 * Drives the main window as a user would. StartMainForm shows it. OpenProfile writes a log, sets
 * it on the shared RinexDB and calls ShowConfigControlView, which puts the "Configuration" control
 * in a tab. Grid digs the properties ListView out of that control, and Cell and Row find a row by
 * its setting label in column 0. Tests cover the menus, the start form, the grid's values and
 * editors, the RINEX version buttons, saving and loading a profile as XML, closing the tab, Exit
 * and About.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace RinexTool.Tests
{
    public class RinexToolTests
    {
        readonly RinexDB db = Logs.FreshDb();
        readonly string folder = Logs.Folder();
        readonly string year = (DateTime.Now.Year % 100).ToString();

        MainFormView StartMainForm()
        {
            MainFormView main = new MainFormView();
            main.Show();
            return main;
        }

        static ListView Grid(MainFormView main)
        {
            // Searched recursively because the control sits inside a tab page; Single fails if no
            // tab is open or two are.
            Control configControl = main.Controls.Find("Configuration", true).Single();
            return Ui.Field<ListView>(Ui.Field<CustomControls.PropertiesControlView>(configControl, "propertiesControlView1"), "listView1");
        }

        static string Cell(ListView grid, string setting)
        {
            // Single throws if the label is missing or repeated, so a lost or doubled row fails
            // the test here.
            return grid.Items.Cast<ListViewItem>().Single(i => i.Text == setting).SubItems[1].Text;
        }

        static ListViewItem Row(ListView grid, string setting)
        {
            return grid.Items.Cast<ListViewItem>().Single(i => i.Text == setting);
        }

        MainFormView OpenProfile(params ushort[] recordTypes)
        {
            MainFormView main = StartMainForm();
            // What the start form's "Load Binary File" and the main presenter do after the pick.
            db.BinaryFile = Logs.Write(Path.Combine(folder, "site1.bin"), Logs.Header, recordTypes);
            main.ShowConfigControlView();
            return main;
        }

        [Fact]
        public void StartShowsTheMenusWithSaveDisabled()
        {
            MainFormView main = StartMainForm();

            Assert.Equal(new[] { "File", "Help" }, main.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
            Assert.Equal(new[] { "New Profile", "Load Profile", "Save Profile", "Exit" }, main.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().Select(m => m.Text));
            Assert.Equal("About", main.Menu.MenuItems[1].MenuItems[0].Text);
            // There is nothing to save until a profile is open.
            Assert.False(main.saveMenuItemEnabled);
        }

        [Fact]
        public void NewProfileCancelledOnTheStartFormOpensNothing()
        {
            MainFormView main = StartMainForm();
            // Clicking New Profile shows the start form and returns only once it closes. The timer
            // fires while that form runs, stops itself so it acts once, and presses button2 to
            // cancel.
            Timer timer = new Timer { Interval = 300 };
            timer.Tick += delegate { timer.Stop(); Ui.Field<Button>(StartFormView.Instance, "button2").PerformClick(); };
            timer.Start();

            Ui.Field<MenuItem>(main, "menuItem4").PerformClick();

            // No tab page was added.
            Assert.Equal(0, main.tabControl_TabPages_Count);
        }

        [Fact]
        public void NewProfileShowsTheLogsSettingsAndOutputNames()
        {
            MainFormView main = OpenProfile(76, 96);
            ListView grid = Grid(main);

            Assert.Equal(1, main.tabControl_TabPages_Count);
            Assert.True(main.saveMenuItemEnabled);
            Assert.Equal("ROOF", Cell(grid, "Site Name"));
            Assert.Equal("1234567", Cell(grid, "Receiver Serial Number"));
            // With no JVERSION line the seven-digit serial decides, even though the header also
            // has a JT line.
            Assert.Equal("Eclipse II", Cell(grid, "Receiver Type"));
            // The JAPP value, '_', then the last JI field.
            Assert.Equal("WAAS_5.8Aa01", Cell(grid, "Receiver Firmware"));
            Assert.Equal("HEMA42           NONE", Cell(grid, "Antenna Type"));
            Assert.Equal("1.250", Cell(grid, "Antenna Delta Height (m)"));
            Assert.Equal("48.1173000000", Cell(grid, "Approximate Latitude"));
            Assert.Equal("11.5166666667", Cell(grid, "Approximate Longitude"));
            // 545.4 + 46.9 from the GGA line.
            Assert.Equal("592.3000", Cell(grid, "Approximate Height"));
            // Built from the log's folder, a '\', the log's name and the year as in the year
            // field, with 'o' for observations and 'n' for navigation.
            Assert.Equal(folder + "\\site1." + year + "o", Cell(grid, "Observation File"));
            Assert.Equal(folder + "\\site1." + year + "n", Cell(grid, "Navigation File"));
        }

        [Fact]
        public void EditsInTheGridGoToTheProfileAndMarkItUnsaved()
        {
            MainFormView main = OpenProfile(76, 96);
            ListView grid = Grid(main);
            Control configControl = main.Controls.Find("Configuration", true).Single();
            CustomControls.PropertiesControlView properties = Ui.Field<CustomControls.PropertiesControlView>(configControl, "propertiesControlView1");

            Row(grid, "Site Name").Selected = true;
            properties.textBox1_Text = "MAST";
            grid.SelectedIndices.Clear();
            Assert.Equal("MAST", db.SiteName);
            // A committed edit marks the profile unsaved.
            Assert.True(db.DataChanged);

            Row(grid, "Antenna Type").Selected = true;
            Assert.True(properties.comboBox1_Visible);
            // The antenna row offers five choices.
            Assert.Equal(5, properties.comboBox1_Items.Count);
            grid.SelectedIndices.Clear();

            Row(grid, "Data Frequency Selection").Selected = true;
            Assert.True(properties.comboBox1_Visible);
            // The frequency row accepts only its listed values.
            Assert.Equal(ComboBoxStyle.DropDownList, properties.comboBox1_DropDownStyle);
            grid.SelectedIndices.Clear();

            Row(grid, "Binary Data File").Selected = true;
            Assert.True(properties.button1_Visible);
            Assert.Equal("Open", properties.button1_Text);
            // Typing a new log path and committing it reads that log, so the site name and the
            // output names below follow it.
            properties.textBox1_Text = Logs.Write(Path.Combine(folder, "site2.bin"), "$>JSITERECORD,PIER,0.5,x,x,HEMA21           NONE\r\n");
            grid.SelectedIndices.Clear();

            Assert.Equal("PIER", Cell(grid, "Site Name"));
            Assert.Equal(folder + "\\site2." + year + "o", Cell(grid, "Observation File"));
        }

        [Fact]
        public void TheRadioButtonsChooseTheRinexVersion()
        {
            MainFormView main = OpenProfile();
            Control configControl = main.Controls.Find("Configuration", true).Single();

            Ui.Field<RadioButton>(configControl, "radioButtonRinexV3").PerformClick();
            Assert.False(db.ConvertToRINEX2);
            Ui.Field<RadioButton>(configControl, "radioButtonRinexV2").PerformClick();
            // The two buttons set ConvertToRINEX2 each way.
            Assert.True(db.ConvertToRINEX2);
        }

        [Fact]
        public void ASavedProfileIsRowsOfNamesAndValuesAndLoadsBackIntoTheTab()
        {
            OpenProfile(96);
            db.SiteName = "MAST";
            db.ConvertToRINEX2 = false;
            string profile = Path.Combine(folder, "RinexProfile.xml");

            // Root "Rows", with one Row per setting holding Name and Value children.
            db.WriteOutDbToXmlFile(profile);

            XElement rows = XElement.Load(profile);
            Assert.Equal("Rows", rows.Name);
            Assert.Equal("MAST", rows.Elements("Row").Single(r => (string)r.Element("Name") == "SiteName").Element("Value").Value);

            // Resets the same shared instance, so what the grid shows next can come only from the
            // file.
            Logs.FreshDb();
            MainFormView main = StartMainForm();
            db.ReadInXmlFromFile(profile);
            main.ShowConfigControlView();

            Assert.Equal("MAST", Cell(Grid(main), "Site Name"));
            // L1 ONLY, the mode of a log with record 96; the V3 button comes back checked from
            // ConvertToRINEX2 false.
            Assert.Equal("L1 ONLY", Cell(Grid(main), "Data Frequency Selection"));
            Assert.True(Ui.Field<RadioButton>(main.Controls.Find("Configuration", true).Single(), "radioButtonRinexV3").Checked);
        }

        [Fact]
        public void ClosingTheTabWithoutChangesDisposesItAndTheNextProfileOpensANewOne()
        {
            MainFormView main = OpenProfile();
            Control configControl = main.Controls.Find("Configuration", true).Single();

            // DataChanged is false, so the tab closes without asking.
            Ui.Field<Button>(configControl, "buttonClose").PerformClick();
            Assert.Equal(0, main.tabControl_TabPages_Count);
            Assert.True(configControl.IsDisposed);
            Assert.False(main.saveMenuItemEnabled);

            // The disposed control isn't reused; a new one gets the tab.
            main.ShowConfigControlView();
            Assert.Equal(1, main.tabControl_TabPages_Count);
            Assert.False(main.Controls.Find("Configuration", true).Single().IsDisposed);
            Assert.True(main.saveMenuItemEnabled);
        }

        [Fact]
        public void ANewLogWithTheTabOpenShowsTheRebuiltRows()
        {
            MainFormView main = OpenProfile(96);
            Assert.DoesNotContain("Glonass Navigation Data File", Ui.Column(Grid(main), 0));

            // Record 65 brings in the GLONASS row; calling again with the tab open rebuilds the
            // rows.
            db.BinaryFile = Logs.Write(Path.Combine(folder, "site3.bin"), Logs.Header, 65);
            main.ShowConfigControlView();

            Assert.Contains("Glonass Navigation Data File", Ui.Column(Grid(main), 0));
        }

        [Fact]
        public void ExitWithoutUnsavedChangesClosesTheWindow()
        {
            MainFormView main = OpenProfile();

            // With nothing unsaved, Exit closes and disposes the window without a prompt.
            Ui.Field<MenuItem>(main, "menuItem6").PerformClick();

            Assert.True(main.IsDisposed);
        }

        [Fact]
        public void AboutShowsNameAndVersionAndOkClosesIt()
        {
            AboutFormView about = new AboutFormView();
            about.Show();
            Assert.Equal("RinexTool", Ui.Field<Label>(about, "label1").Text);
            Assert.StartsWith("Version ", Ui.Field<Label>(about, "label2").Text);

            Ui.Field<Button>(about, "button1").PerformClick();

            // OK closes and disposes the form.
            Assert.True(about.IsDisposed);
        }
    }
}
