/*
 * Builds a PropertiesControlView on a shown Form and counts its ListViewDataChanged events. Its
 * two rows are bound to a Station: a text box row for Name and a combo box row for Antenna. The
 * tests select a row to show its editor, then clear the selection, which writes the editor's value
 * to the bound property and to the row's value cell. Escape instead puts the stored value back.
 */
using System.Windows.Forms;
using CustomControls;
using Xunit;

namespace RinexTool.Tests
{
    public class PropertiesControlTests
    {
        /// <summary>
        /// The bound object; rows reach its properties by name.
        /// </summary>
        public class Station
        {
            public string Name { get; set; }
            public string Antenna { get; set; }
        }

        readonly Station station = new Station { Name = "SITE", Antenna = "HEMA21" };
        readonly PropertiesControlView grid = new PropertiesControlView();
        readonly ListView list;
        /// <summary>
        /// ListViewDataChanged events raised since the handler was attached.
        /// </summary>
        int changes;

        public PropertiesControlTests()
        {
            // Visible reads false while a parent is hidden, so the grid needs a shown host for the
            // editor checks.
            Form host = new Form();
            host.Controls.Add(grid);
            host.Show();
            grid.Columns.Add("SettingColumn", "Setting", "", -1);
            grid.Columns.Add("ValueColumn", "Value", -1);
            CustomRow name = new CustomRow("Name");
            name.Items.Add("Site Name");
            // Column 0 gets the label and column 1 the value read from station.Name.
            name.Items.Add(station, "Name", EditMode.TextBox, false);
            CustomRow antenna = new CustomRow("Antenna");
            antenna.Items.Add("Antenna Type");
            antenna.Items.Add(station, "Antenna", EditMode.ComboBox, new[] { "HEMA21", "HEMA42" }, true, false);
            grid.Rows.Add(name);
            grid.Rows.Add(antenna);
            grid.Bind();
            // Attached after Bind, so changes counts only the tests' own edits.
            grid.ListViewDataChanged += delegate { changes++; };
            list = Ui.Field<ListView>(grid, "listView1");
        }

        [Fact]
        public void AnEditOfTheSelectedRowIsWrittenToTheBoundObjectAndShown()
        {
            Assert.Equal(new[] { "Setting", "Value" }, new[] { list.Columns[0].Text, list.Columns[1].Text });
            Assert.Equal(new[] { "Site Name", "Antenna Type" }, Ui.Column(list, 0));
            Assert.Equal(new[] { "SITE", "HEMA21" }, Ui.Column(list, 1));

            list.Items[0].Selected = true;
            Assert.True(grid.textBox1_Visible);
            Assert.False(grid.comboBox1_Visible);
            Assert.Equal("Site Name", grid.label1_Text);
            Assert.Equal("SITE", grid.textBox1_Text);

            grid.textBox1_Text = "ROOF";
            // Losing the selection is what commits the edit.
            list.SelectedIndices.Clear();

            Assert.Equal("ROOF", station.Name);
            Assert.Equal("ROOF", list.Items[0].SubItems[1].Text);
            Assert.Equal(1, changes);
            // The editor hides again once no row is selected.
            Assert.False(grid.textBox1_Visible);
        }

        [Fact]
        public void AnUnsetPropertyShowsEmptyAndTakesAnEdit()
        {
            station.Name = null;
            // Re-reads the bound values; null shows as an empty cell rather than failing.
            grid.UpdateRows();
            Assert.Equal("", list.Items[0].SubItems[1].Text);

            list.Items[0].Selected = true;
            Assert.Equal("", grid.textBox1_Text);
            grid.textBox1_Text = "ROOF";
            list.SelectedIndices.Clear();

            Assert.Equal("ROOF", station.Name);
        }

        [Fact]
        public void EscapeRestoresTheStoredValueAndWritesNothing()
        {
            list.Items[0].Selected = true;
            grid.textBox1_Text = "ROOF";

            // Raised through the protected OnKeyUp, as a key press would be.
            Ui.Raise(Ui.Field<TextBox>(grid, "textBox1"), "OnKeyUp", new KeyEventArgs(Keys.Escape));

            Assert.Equal("SITE", grid.textBox1_Text);
            Assert.Equal("SITE", station.Name);
            // Nothing was committed, so no change is counted.
            Assert.Equal(0, changes);
        }

        [Fact]
        public void AComboBoxRowOffersItsListOnlyItems()
        {
            list.Items[1].Selected = true;
            Assert.True(grid.comboBox1_Visible);
            Assert.False(grid.textBox1_Visible);
            // DropDownList allows only the offered items and no typed text.
            Assert.Equal(ComboBoxStyle.DropDownList, grid.comboBox1_DropDownStyle);
            Assert.Equal(new object[] { "HEMA21", "HEMA42" }, new object[] { grid.comboBox1_Items[0], grid.comboBox1_Items[1] });
            Assert.Equal("HEMA21", grid.comboBox1_Text);

            Ui.Field<ComboBox>(grid, "comboBox1").SelectedIndex = 1;
            list.SelectedIndices.Clear();

            Assert.Equal("HEMA42", station.Antenna);
            Assert.Equal("HEMA42", list.Items[1].SubItems[1].Text);
        }
    }
}
