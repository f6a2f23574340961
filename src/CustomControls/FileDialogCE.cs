/*
 * Declares what a custom file dialog form offers its presenter. The form raises events for tree,
 * list, combo box, menu and load actions, and exposes properties that read and write its controls
 * and dialog settings, plus Close and a tree focus call. The save variant adds an overwrite-prompt
 * flag and the open variant adds nothing. EditMode names editing styles.
 */
using System;
using System.Windows.Forms;

namespace CustomControls
{
    public enum EditMode
    {
        ReadOnly,
        TextBox,
        ComboBox,
        /// <summary>
        /// Shares its underlying value with ComboBox, so the two compare equal and either name
        /// selects the same mode.
        /// </summary>
        ComboBoxDropDownList = ComboBox,
        SaveFileDialog,
        OpenFileDialog
    }

    public interface IFileDialogCEView
    {
        event TreeViewCancelEventHandler treeView1BeforeExpand;
        event TreeViewEventHandler treeView1AfterSelect;
        event EventHandler listView1ItemActivate;
        event EventHandler comoboBox1SelectedIndexChanged;
        event EventHandler FormLoaded;
        event EventHandler menuItem1Click;
        event EventHandler menuItem2Click;
        event EventHandler menuItem4Click;

        string InitialDirectory { get; set; }
        int FilterIndex { get; set; }
        string Filter { get; set; }
        TreeNodeCollection treeView1_Nodes { get;}
        DialogResult DialogResult { get; set; }
        TreeNode treeView1_SelectedNode { get; set; }
        ListView.ListViewItemCollection listView1_Items {get;}
        int listView1_SelectedIndex { get;}
        string textBox1_Text { get;set; }
        string textBox2_Text { get; set; }
        string comboBox1_Text { get; set; }
        ListView.ColumnHeaderCollection listView1_Columns { get;}
        string FileName { get; set; }
        bool CheckFileExists { get; set; }
        string FormTitle { get; set;}
        string menuItem1_Text { get; set; }

        void Close();
        void treeView1_Focus();
    }

    public interface ISaveFileDialogCEView : IFileDialogCEView
    {
        /// <summary>
        /// Only the save variant carries this flag.
        /// </summary>
        bool OverwritePrompt { get; set; }
    }

    public interface IOpenFileDialogCEView : IFileDialogCEView
    {
    }
}
