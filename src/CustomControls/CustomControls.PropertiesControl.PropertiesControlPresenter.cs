/*
 * Edits the cells of the view's CustomRows through one set of editor controls: a label, a text
 * box, a combo box and a button. Selecting a list row picks that row's first cell whose mode is
 * TextBox, ComboBox, OpenFileDialog or SaveFileDialog. It shows the matching controls filled with
 * the cell's text and records the cell in EditRowIndex and EditColumnIndex. Values reach the cell
 * through the two lost-focus handlers, which this class also calls itself. Each handler writes
 * only on a change and then asks the view to UpdateRows.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace CustomControls
{
    public class PropertiesControlPresenter
    {
        IPropertiesControlView view;
        public PropertiesControlPresenter(IPropertiesControlView View)
        {
            view = View;

            view.ControlKeyUp += new KeyEventHandler(view_ControlKeyUp);
            view.ComboBox1LostFocus += new EventHandler(view_ComboBox1LostFocus);
            view.TextBox1LostFocus += new EventHandler(view_TextBox1LostFocus);
            view.ComboBox1SelectedIndexChanged += new EventHandler(view_ComboBox1SelectedIndexChanged);
            view.ListView1SelectedIndexChanged += new EventHandler(view_ListView1SelectedIndexChanged);
            view.Button1Clicked += new EventHandler(view_Button1Clicked);
        }

        /// <summary>
        /// Expects EditRowIndex and EditColumnIndex to name a cell, as they do once a file-dialog
        /// cell's row has been selected. After OK the process's current directory becomes the
        /// chosen file's folder, so the next Open dialog starts there.
        /// </summary>
        private void view_Button1Clicked(object sender, EventArgs e)
        {
            if (view.Rows[EditRowIndex].Items[EditColumnIndex].Editable == EditMode.OpenFileDialog)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "All files (*.*)|*.*";
                openFileDialog.InitialDirectory = Directory.GetCurrentDirectory();

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    //Set Text Box
                    view.textBox1_Text = openFileDialog.FileName;
                    //Update default location
                    Directory.SetCurrentDirectory(Path.GetDirectoryName(openFileDialog.FileName));
                }
                // After Cancel the text box is unchanged, so the commit that follows writes
                // nothing.
                view.textBox1_Focus();
                //Force Update of Row Item to reflect new binary file selected
                view_TextBox1LostFocus(this, new EventArgs());
            }

            if (view.Rows[EditRowIndex].Items[EditColumnIndex].Editable == EditMode.SaveFileDialog)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "All files (*.*)|*.*";
                saveFileDialog.FileName = view.textBox1_Text;

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {                    
                    //Set Text Box
                    view.textBox1_Text = saveFileDialog.FileName;
                    //Update default location
                    Directory.SetCurrentDirectory(Path.GetDirectoryName(saveFileDialog.FileName));
                }
                // No commit here: the saved path reaches the cell when view_TextBox1LostFocus runs
                // later, for example when the row is deselected.
                view.textBox1_Focus();
            }
        }

        /// <summary>
        /// Enter hands focus to the list. Escape copies the cell's stored text back into the text
        /// box, so it relies on a cell having been recorded for editing.
        /// </summary>
        void view_ControlKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                view.listView1_Focus();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                RestorePreviousTextBoxValue();
            }
        }

        /// <summary>
        /// Runs on every selection change. Extra selections are undone, an emptied selection
        /// commits and hides the editor, and a single selection loads its row's first editable
        /// cell.
        /// </summary>
        void view_ListView1SelectedIndexChanged(object sender, EventArgs e)
        {
            //Block Multiple Selection
            if (view.listView1_SelectedIndices.Count > 1)
            {
                //While multiple selections, clear and update all row items
                for (int i = 1; i < view.listView1_SelectedIndices.Count; i++)
                {
                    // The loop starts at 1, so SelectedIndices[0], the lowest selected row, is the
                    // one kept.
                    view.listView1_Items[view.listView1_SelectedIndices[i]].Selected = false;
                }
            }
            else
            {
                if (view.listView1_SelectedIndices.Count == 0)
                {
                    // Commits the editor that was showing, chosen by the cell's mode. The indices
                    // stay set afterwards, so a later empty selection repeats the commit, which
                    // writes nothing if the text didn't change.
                    if ((EditRowIndex > -1) && (EditColumnIndex > -1))
                    {
                        if (view.Rows[EditRowIndex].Items[EditColumnIndex].Editable == EditMode.TextBox ||
                        view.Rows[EditRowIndex].Items[EditColumnIndex].Editable == EditMode.OpenFileDialog ||
                        view.Rows[EditRowIndex].Items[EditColumnIndex].Editable == EditMode.SaveFileDialog)
                        {
                            view_TextBox1LostFocus(this, new EventArgs());
                        }
                        else if (view.Rows[EditRowIndex].Items[EditColumnIndex].Editable == EditMode.ComboBox)
                        {
                            view_ComboBox1LostFocus(this, new EventArgs());
                        }
                    }
                    view.label1_Visible = false;
                    view.textBox1_Visible = false;
                    view.comboBox1_Visible = false;
                    view.button1_Visible = false;
                }
                else
                {
                    if (view.listView1_SelectedIndices.Count > 0)
                    {
                        int selectedRowIndex = view.listView1_SelectedIndices[0];
                        CustomRow selectedCustomRow = view.Rows[selectedRowIndex];

                        bool itemEditFound = false;
                        // Stops at the first cell in TextBox, ComboBox, SaveFileDialog or
                        // OpenFileDialog mode; cells in any other mode, such as ReadOnly, are
                        // skipped. Items[0]'s text becomes the label. Example: cells "Baud" then a
                        // bound "9600" in TextBox mode show label "Baud" and text box "9600", and
                        // set EditColumnIndex to 1.
                        for (int i = 0; (i < selectedCustomRow.Items.Count && !itemEditFound); i++)
                        {
                            if (selectedCustomRow.Items[i].Editable == EditMode.TextBox)
                            {
                                view.button1_Visible = false;
                                view.label1_Text = view.Rows[selectedRowIndex].Items[0].Text;
                                view.label1_Visible = true;
                                view.textBox1_Text = selectedCustomRow.Items[i].Text;
                                view.textBox1_Visible = true;
                                view.comboBox1_Visible = false;
                                EditColumnIndex = i;
                                EditRowIndex = selectedRowIndex;
                                itemEditFound = true;
                            }
                            else if (view.Rows[selectedRowIndex].Items[i].Editable == EditMode.ComboBox)
                            {
                                view.button1_Visible = false;
                                view.label1_Text = view.Rows[selectedRowIndex].Items[0].Text;
                                view.label1_Visible = true;
                                view.textBox1_Visible = false;
                                view.comboBox1_Visible = true;
                                view.comboBox1_Items.Clear();

                                // DropDownList limits the box to the listed items; DropDown also
                                // accepts typed text.
                                if (view.Rows[selectedRowIndex].Items[i].ComboBoxListOnly == true)
                                {
                                    view.comboBox1_DropDownStyle = ComboBoxStyle.DropDownList;
                                }
                                else
                                {
                                    view.comboBox1_DropDownStyle = ComboBoxStyle.DropDown;
                                }

                                //Load Items into combo box
                                if (view.Rows[selectedRowIndex].Items[i].ComboBoxItems != null)
                                {
                                    for (int j = 0; j < view.Rows[selectedRowIndex].Items[i].ComboBoxItems.Length; j++)
                                    {
                                        view.comboBox1_Items.Add(view.Rows[selectedRowIndex].Items[i].ComboBoxItems[j]);
                                    }
                                }
                                if (view.comboBox1_Items.Count > 0)
                                {
                                    view.comboBox1_Text = view.comboBox1_Items[0].ToString();
                                }
                                view.comboBox1_Text = view.Rows[selectedRowIndex].Items[i].Text;

                                EditColumnIndex = i;
                                EditRowIndex = selectedRowIndex;
                                itemEditFound = true;
                            }
                            else if (view.Rows[selectedRowIndex].Items[i].Editable == EditMode.SaveFileDialog)
                            {
                                view.textBox1_Text = view.Rows[selectedRowIndex].Items[i].Text;
                                view.textBox1_Visible = true;
                                view.button1_Visible = true;
                                view.button1_Text = "Save As";
                                view.label1_Text = view.Rows[selectedRowIndex].Items[0].Text;
                                view.label1_Visible = true;
                                view.comboBox1_Visible = false;
                                EditColumnIndex = i;
                                EditRowIndex = selectedRowIndex;
                                itemEditFound = true;
                            }
                            else if (view.Rows[selectedRowIndex].Items[i].Editable == EditMode.OpenFileDialog)
                            {
                                view.textBox1_Text = view.Rows[selectedRowIndex].Items[i].Text;
                                view.textBox1_Visible = true;
                                view.button1_Visible = true;
                                view.button1_Text = "Open";
                                view.label1_Text = view.Rows[selectedRowIndex].Items[0].Text;
                                view.label1_Visible = true;
                                view.comboBox1_Visible = false;
                                EditColumnIndex = i;
                                EditRowIndex = selectedRowIndex;
                                itemEditFound = true;
                            }
                        }

                        // No editable cell: the indices go back to -1, which makes the
                        // empty-selection branch skip its commit.
                        if (!itemEditFound)
                        {
                            view.button1_Visible = false;
                            view.textBox1_Visible = false;
                            view.comboBox1_Visible = false;
                            view.label1_Visible = false;
                            EditColumnIndex = -1;
                            EditRowIndex = -1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picking an entry sends focus to the list at once, so a choice ends the combo box edit.
        /// </summary>
        void view_ComboBox1SelectedIndexChanged(object sender, EventArgs e)
        {
            view.listView1_Focus();
        }

        /// <summary>
        /// Needs EditRowIndex and EditColumnIndex to name a cell; -1 makes the Rows or Items lookup
        /// throw. For a bound cell the assignment sets the object's property through reflection.
        /// </summary>
        void view_TextBox1LostFocus(object sender, EventArgs e)
        {
            if (view.Rows[EditRowIndex].Items[EditColumnIndex].Text != view.textBox1_Text)
            {
                view.Rows[EditRowIndex].Items[EditColumnIndex].Text = view.textBox1_Text;
                view.UpdateRows();
            }
        }

        /// <summary>
        /// Same rule as the text box handler, reading comboBox1's text instead.
        /// </summary>
        void view_ComboBox1LostFocus(object sender, EventArgs e)
        {
            if (view.Rows[EditRowIndex].Items[EditColumnIndex].Text != view.comboBox1_Text)
            {
                view.Rows[EditRowIndex].Items[EditColumnIndex].Text = view.comboBox1_Text;
                view.UpdateRows();
            }
        }

        /// <summary>
        /// Puts the cell's stored text back in the text box and leaves the cell unchanged.
        /// </summary>
        private void RestorePreviousTextBoxValue()
        {
            if (view.Rows[EditRowIndex].Items[EditColumnIndex].Text != view.textBox1_Text)
            {
                view.textBox1_Text = view.Rows[EditRowIndex].Items[EditColumnIndex].Text;
            }
        }
        /// <summary>
        /// -1 means no cell is being edited. Both are set together when a row with an editable cell
        /// is selected, and reset only when a selected row has none.
        /// </summary>
        private int EditRowIndex = -1;
        private int EditColumnIndex = -1;
    }
}
