/*
 * Defines what a properties grid control offers its presenter. It exposes its custom row and
 * column collections and the text, visibility and items of its inline text box, combo box, label
 * and button. It raises events for selection changes, editors losing focus, combo box selection,
 * button clicks, key releases and data changes. UpdateRows and Bind are calls the presenter makes
 * back into the control.
 */
using System;
using System.Windows.Forms;

namespace CustomControls
{
    public interface IPropertiesControlView
    {
        CustomRowCollection Rows { get; }
        CustomColumnCollection Columns { get; }
        ListView.ListViewItemCollection listView1_Items { get;} 
        string textBox1_Text { get;set; }
        string comboBox1_Text { get;set; }
        string label1_Text { get;set; }
        string button1_Text { get;set; }
        bool textBox1_Visible { get;set; }
        bool comboBox1_Visible { get;set; }
        bool button1_Visible { get;set; }
        bool label1_Visible { get;set; }
        ListView.SelectedIndexCollection listView1_SelectedIndices { get;}
        ComboBox.ObjectCollection comboBox1_Items { get;}
        ComboBoxStyle comboBox1_DropDownStyle { get;set; }

        event EventHandler ListView1SelectedIndexChanged;
        event EventHandler TextBox1LostFocus;
        event EventHandler ComboBox1LostFocus;
        event EventHandler ComboBox1SelectedIndexChanged;
        event EventHandler Button1Clicked;
        event KeyEventHandler ControlKeyUp;
        event EventHandler ListViewDataChanged;

        void listView1_Focus();
        void textBox1_Focus();
        void UpdateRows();
        void Bind();
    }
}
