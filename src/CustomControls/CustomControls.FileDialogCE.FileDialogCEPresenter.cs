/*
 * Runs a file-open dialog view over a folder tree built from the file system root. On load it
 * walks the whole folder hierarchy into tree nodes tagged with their DirectoryInfo, notes the node
 * whose path equals view.InitialDirectory, and selects that node or the root. Showing a node fills
 * the list with a ".." row, the node's subfolders and the files that pass the current filter.
 * Activating a list row moves the tree selection up or into a subfolder, or copies a file name
 * into textBox1. The filter combo box and menuItem4 rebuild the list for the current node, and
 * menuItem2 cancels.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace CustomControls
{
    public class FileDialogCEPresenter
    {
        IFileDialogCEView view;
        /// <summary>
        /// Set by GetDirectories when a folder's full path equals view.InitialDirectory, and read
        /// by InitializeTreeView right after the build; stays null if no folder matched.
        /// </summary>
        TreeNode initialDirectoryNode;
        public FileDialogCEPresenter(IFileDialogCEView View)
        {
            view = View;
            // One description/pattern pair, so FilterIndex 0 picks "*.*" at split position 1,
            // which the listing keeps for every file.
            view.Filter = "All Files(*.*)|*.*";
            view.comoboBox1SelectedIndexChanged += new EventHandler(view_comoboBox1SelectedIndexChanged);
            view.FormLoaded += new EventHandler(view_FormLoaded);
            view.menuItem2Click += new EventHandler(view_menuItem2Click);
            view.menuItem4Click += new EventHandler(view_menuItem4Click);
            view.listView1ItemActivate += new EventHandler(view_listView1ItemActivate);
            view.treeView1BeforeExpand += new TreeViewCancelEventHandler(view_treeView1BeforeExpand);
            view.treeView1AfterSelect += new TreeViewEventHandler(view_treeView1AfterSelect);
        }



        void view_comoboBox1SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshNodeInfo();
        }

        void view_FormLoaded(object sender, EventArgs e)
        {
            // The listing reads the pattern at position FilterIndex * 2 + 1 of the split filter,
            // so the index must name an existing pair before any node is shown.
            view.FilterIndex = 0;
            InitializeTreeView(view.InitialDirectory);
            // Done after InitializeTreeView because listing a node empties textBox1, which could
            // wipe a preset name placed there earlier.
            view.textBox1_Text = view.FileName;
        }

        void view_menuItem2Click(object sender, EventArgs e)
        {
            // Clearing FileName means a caller reading it after Cancel gets "" rather than an
            // earlier name.
            view.FileName = "";
            view.DialogResult = DialogResult.Cancel;
            view.Close();
        }

        /// <summary>
        /// Calls the after-select handler directly, so the list is rebuilt, for example under a new
        /// filter, even though the selected node did not change. Does nothing when no node is
        /// selected.
        /// </summary>
        private void RefreshNodeInfo() 
        {
            TreeNode NodeCurrent = view.treeView1_SelectedNode;

            if (NodeCurrent != null)
            {
                view.treeView1_SelectedNode.Expand();
                view_treeView1AfterSelect(this,new TreeViewEventArgs(NodeCurrent));
                view.treeView1_Focus();
            }
        }

        void view_menuItem4Click(object sender, EventArgs e)
        {
            RefreshNodeInfo();
        }

        /// <summary>
        /// Builds the full subtree below nodeToAddTo by recursion, so loading visits every readable
        /// folder under the root. Each node is tagged with its DirectoryInfo, which the list and
        /// expand code cast back. Unreadable or vanished folders become leaves through
        /// ReadableDirectories. Children are attached before the node is added to its parent.
        /// </summary>
        private void GetDirectories(DirectoryInfo[] subDirs,
            TreeNode nodeToAddTo)
        {
            TreeNode aNode = new TreeNode();
            DirectoryInfo[] subSubDirs;
            foreach (DirectoryInfo subDir in subDirs)
            {
                aNode = new TreeNode(subDir.Name);
                aNode.Tag = subDir;
                subSubDirs = ReadableDirectories(subDir);
                if (subSubDirs.Length != 0)
                {
                    GetDirectories(subSubDirs, aNode);
                }
                // Exact, case-sensitive path match: InitialDirectory "\Temp" finds folder \Temp,
                // while "\temp" finds nothing, and the root is selected instead.
                if (subDir.FullName == view.InitialDirectory)
                {
                    initialDirectoryNode = aNode;
                }
                nodeToAddTo.Nodes.Add(aNode);
            }
        }

        /// <summary>
        /// The folder's subfolders, or none when the folder can't be read or is gone, so that such
        /// a folder shows in the tree without children.
        /// </summary>
        private static DirectoryInfo[] ReadableDirectories(DirectoryInfo folder)
        {
            try
            {
                return folder.GetDirectories();
            }
            catch (UnauthorizedAccessException)
            {
                return new DirectoryInfo[0];
            }
            catch (DirectoryNotFoundException)
            {
                return new DirectoryInfo[0];
            }
        }

        /// <summary>
        /// Roots the tree at "\", the file system root, whose node text is also "\". If the root
        /// doesn't exist, no node is added or selected.
        /// </summary>
        private void InitializeTreeView(string initDir)
        {
            TreeNode rootNode;

            DirectoryInfo info = null;
            info = new DirectoryInfo("\\");
            if (info.Exists)
            {
                rootNode = new TreeNode(info.Name);
                rootNode.Tag = info;
                GetDirectories(info.GetDirectories(), rootNode);
                view.treeView1_Nodes.Add(rootNode);
                if (initialDirectoryNode != null)
                {
                    view.treeView1_SelectedNode = initialDirectoryNode;
                    view.treeView1_SelectedNode.Expand();
                }
                else
                {
                    view.treeView1_SelectedNode = rootNode;
                    view.treeView1_SelectedNode.Expand();
                }
                view.treeView1_Focus();
            }
        }

        /// <summary>
        /// The tree is already built to full depth at load, so this only fills children that had no
        /// subfolders then, picking up folders created since. It looks one level below the
        /// expanding node and rescans each childless child on every expansion.
        /// </summary>
        void view_treeView1BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            TreeNode parentNode = e.Node;
            TreeNode nodeCurrent;
            DirectoryInfo[] subDirs;
            for (int i = 0; i < parentNode.Nodes.Count; i++)
            {
                nodeCurrent = parentNode.Nodes[i];
                if (nodeCurrent.Nodes.Count == 0)
                {
                    subDirs = ReadableDirectories((DirectoryInfo)nodeCurrent.Tag);
                    if (subDirs.Length!=0)
                    {
                        GetDirectories(subDirs, nodeCurrent);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the list for the node: a ".." row unless it is the root, then subfolders, then
        /// files whose name ends with the current pattern. Each row holds name, date/time and a
        /// type column of "Directory" or "File"; view_listView1ItemActivate reads that type at
        /// SubItems[2].
        /// </summary>
        void view_treeView1AfterSelect(object sender, TreeViewEventArgs e)
        {
            //Set path in textbox2
            TreeNode parentNode = e.Node;

            //Clears out previous items
            view.listView1_Items.Clear();

            DirectoryInfo folder = (DirectoryInfo)parentNode.Tag;
            ListViewItem.ListViewSubItem[] subItems = new ListViewItem.ListViewSubItem[2];
            ListViewItem item = null;

            //Add Parent Directory Shortcut
            if (parentNode.Parent != null)
            {
                item = new ListViewItem("..");
                item.ImageIndex = 0;
                subItems = new ListViewItem.ListViewSubItem[2];
                // The empty date cell keeps "Directory" at SubItems[2], where the activate handler
                // looks for it.
                item.SubItems.Add("");
                item.SubItems.Add("Directory");
                view.listView1_Items.Add(item);
            }


            // A folder that can't be read, or was removed since the tree was built, lists no entries
            // of its own.
            try
            {
                //Load Folders
                foreach (DirectoryInfo subFolder in folder.GetDirectories())
                {
                    item = new ListViewItem(subFolder.Name);
                    item.ImageIndex = 0; //Folder Bitmap

                    //Sub-Items
                    subItems = new ListViewItem.ListViewSubItem[2];
                    subItems[0] = new ListViewItem.ListViewSubItem();
                    subItems[1] = new ListViewItem.ListViewSubItem();
                    subItems[0].Text = subFolder.LastWriteTime.ToShortDateString() + " "
                        + subFolder.LastWriteTime.ToShortTimeString();
                    subItems[1].Text = "Directory";

                    foreach (ListViewItem.ListViewSubItem subItem in subItems)
                        item.SubItems.Add(subItem);

                    view.listView1_Items.Add(item);
                }

                //Load Files to listView box
                string[] filters;
                foreach (System.IO.FileInfo file in folder.GetFiles())
                {
                
                    // Example: Filter "Text|*.txt|All|*.*" with FilterIndex 1 selects position 3,
                    // "*.*".
                    filters = view.Filter.Split('|');
                    // Keeps files whose name ends with the pattern after removing '*' and a final
                    // '.', in any case. Example: "*.txt" gives ".txt"; "*.*" gives "", which every
                    // name ends with.
                    if (file.Name.EndsWith(filters[view.FilterIndex * 2 + 1].Replace("*", "").TrimEnd('.'), StringComparison.OrdinalIgnoreCase))
                    {
                        item = new ListViewItem(file.Name);
                        item.ImageIndex = 1; //File Bitmap
                        //Sub-Items
                        subItems = new ListViewItem.ListViewSubItem[2];
                        subItems[0] = new ListViewItem.ListViewSubItem();
                        subItems[1] = new ListViewItem.ListViewSubItem();
                        subItems[0].Text = file.LastWriteTime.ToShortDateString() + " "
                            + file.LastWriteTime.ToShortTimeString();
                        subItems[1].Text = "File";


                        foreach (ListViewItem.ListViewSubItem subItem in subItems)
                            item.SubItems.Add(subItem);

                        view.listView1_Items.Add(item);
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (DirectoryNotFoundException)
            {
            }

            //Set Column Widths
            for (int i = 0; i < view.listView1_Columns.Count; i++)
            {
                view.listView1_Columns[i].Width = -2;
            }

            //Reset textBox1 loaded Data
            view.textBox1_Text = "";
            // The root node's text is "\", so FullPath joins it to a child with a doubled
            // backslash: root then "Temp" gives two backslashes before Temp, shown as "\Temp".
            view.textBox2_Text = view.treeView1_SelectedNode.FullPath.Replace("\\\\","\\");
        }

        /// <summary>
        /// Acts on the selected row by its type column. A ".." row selects the parent node and
        /// collapses the one left. A folder row selects the child node with the same text. A file
        /// row only puts its name in textBox1 and leaves the dialog open.
        /// </summary>
        void view_listView1ItemActivate(object sender, EventArgs e)
        { 
            if (view.listView1_Items[view.listView1_SelectedIndex].SubItems[2].Text == "Directory")
            {
                //Clear out textBox1
                view.textBox1_Text = "";

                //Directory selected
                if (view.listView1_Items[view.listView1_SelectedIndex].Text == "..")
                {
                    //Navigate one directory up
                    if (view.treeView1_SelectedNode.Parent != null)
                    {
                        TreeNode tn = view.treeView1_SelectedNode;
                        tn.Collapse();
                        view.treeView1_SelectedNode = tn.Parent;
                        view.treeView1_SelectedNode.Expand();
                        view.treeView1_Focus();
                    }
                }
                else
                {
                    //Navigate into directory
                    TreeNode tn = view.treeView1_SelectedNode;
                    tn.Expand();
                    // Expanding the node and each child lets view_treeView1BeforeExpand, when the
                    // view raises it, add folders that had none at load.
                    for (int i = 0; i < tn.Nodes.Count; i++)
                    {
                        tn.Nodes[i].Expand();
                    }
                    // The folder is found by name: the list is read from disk at each selection,
                    // the tree's children when the dialog loaded.
                    string name = view.listView1_Items[view.listView1_SelectedIndex].Text;
                    // If no child has that name, the selection stays on the current folder.
                    foreach (TreeNode child in tn.Nodes)
                    {
                        if (child.Text == name)
                        {
                            view.treeView1_SelectedNode = child;
                            break;
                        }
                    }
                    view.treeView1_Focus();
                }
            }
            else if (view.listView1_Items[view.listView1_SelectedIndex].SubItems[2].Text == "File")
            {
                //File selected

                //Set item.text to view.textbox1.text
                view.textBox1_Text = view.listView1_Items[view.listView1_SelectedIndex].Text;

            }
        }
    }
}
