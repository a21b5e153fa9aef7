/*
 * Hosts a file browser inside an element tree item: a thumbnail file list sits above a folder tree
 * in a horizontal split. A toggle switches between browsing from a root path and showing a list of
 * recently loaded files, and a check box sets the scale mode. UpdateControl reads the bound
 * UserControlElementTreeMgrBibItemData and drives both views from it. User actions flow back in
 * one of two ways: by writing RootPath or ShowFilesFromRootPath on that data, or by wrapping them
 * in the nested event argument classes and passing them to Callback with the parent element.
 * Whoever answers those callbacks also decides the tooltip text and whether a file is valid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using utilUIDotNet.Controls;
using utilUIDotNet.Controls.Basic;
using utilUIDotNet.UserControls;
using utilUIDotNet.UserControls.Basic;
using static utilUIDotNet.utilUI;

namespace cadUIDotNet.Manager
{
    [ToolboxItem(false)]
    public class UserControlElementTreeMgrBibItem : UserControlElementTreeItem
    {
        /// <summary>
        /// Position of the last mouse press on the file list, taken in list coordinates.
        /// </summary>
        private Point mouseDownPos;
        /// <summary>
        /// Client height of the split container recorded at the last resize request. It stays 0
        /// until the first request arrives.
        /// </summary>
        private double controlHeight;
        private System.ComponentModel.IContainer components;
        private ControlFileListView controlFileListView;
        private SplitContainer splitContainer;
        private UserControlFolderView userControlFolderView;
        private Panel panelTop;
        private CheckBox LRU;
        private CheckBox AbsScale;

        /// <summary>
        /// The explicit cast throws if the base item data is of another type, and yields null when
        /// no data is bound.
        /// </summary>
        public UserControlElementTreeMgrBibItemData ItemData
        {
            get { return (UserControlElementTreeMgrBibItemData)base.ItemData; }
        }

        public UserControlElementTreeMgrBibItem()
        {
            InitializeComponent();

            // The designer values are in unscaled pixels, so thumbnail size, tile size and spacing
            // are scaled for DPI once the controls exist.
            controlFileListView.ThumbNailSize = DpiScale.ScaledValue(controlFileListView.ThumbNailSize);
            controlFileListView.TileSize = DpiScale.ScaledSize(controlFileListView.TileSize);
            controlFileListView.Spacing = DpiScale.ScaledSize(controlFileListView.Spacing);

            controlFileListView.OnSetToolTipText += controlFileListView_OnSetToolTipText;
            controlFileListView.OnValidateFile += controlFileListView_OnValidateFile;
            // Checked starts as false, so this assignment raises CheckedChanged during
            // construction and sends a LoadMethodChanged callback; when no item data or parent
            // element is bound yet, the handler takes its null-element branch.
            AbsScale.Checked = true;
        }

        /// <summary>
        /// Fills both views from the item data. Both the data and the folder tree must be present,
        /// otherwise nothing happens.
        /// </summary>
        private void UpdateControl(UserControlElementTreeMgrBibItemData itemData, bool sizeChanged)
        {
            if (itemData == null || userControlFolderView == null)
            {
                return;
            }

            // Stops the splitter from shrinking the folder tree below the tree's own minimum
            // height.
            splitContainer.Panel2MinSize = userControlFolderView.MinimumSize.Height;

            if (itemData.ShowFilesFromRootPath)
            {
                // Clearing the toggle can raise LRU_CheckedChanged, which writes
                // ShowFilesFromRootPath back onto ItemData and may fire ValueChanged.
                LRU.Checked = false;
                userControlFolderView.Enabled = true;

                // The tree is reselected and the list is repointed only when the list shows a
                // different folder than RootPath. A folder picked in the tree has already set both
                // values, so it is not selected a second time.
                if (controlFileListView.FolderName != itemData.RootPath)
                {
                    userControlFolderView.SelectPath(itemData.RootPath, true);

                    controlFileListView.FileFilter = itemData.FileFilter;
                    controlFileListView.FolderName = itemData.RootPath;
                }

                System.Collections.Generic.List<string> pathNodes = itemData.PathNodes;
                // Every stored path node is passed to the folder tree as a root node on each
                // update.
                for (int i = 0; i < pathNodes.Count; i++)
                {
                    userControlFolderView.AddRootNode(pathNodes[i]);
                }
            }
            else
            {
                // Recent-files mode empties the folder name, lists the LRUFiles entries directly
                // and disables the folder tree, since browsing plays no part here.
                LRU.Checked = true;
                controlFileListView.FolderName = "";
                controlFileListView.LoadItems(itemData.LRUFiles);
                userControlFolderView.Enabled = false;
            }
        }

        /// <summary>
        /// Runs the base update first, then applies only data of the bib item type; any other data
        /// type is left to the base.
        /// </summary>
        protected override void UpdateControl(UpdateControlArgs args)
        {
            base.UpdateControl(args);

            if (args.ItemData != null)
            {
                if (args.ItemData is UserControlElementTreeMgrBibItemData)
                {
                    UpdateControl((UserControlElementTreeMgrBibItemData)args.ItemData, args.SizeChanged);
                }
            }
        }

        protected override void OnIdle()
        {
            // Forwards idle time to the file list before the base class does its own idle work.
            controlFileListView.OnIdle();

            base.OnIdle();
        }

        /// <summary>
        /// Points the list at the chosen folder and stores the folder as RootPath, which raises
        /// ValueChanged unless that event is disabled.
        /// </summary>
        private void userControlFolderView_SelectedFolderChanged(object sender, SelectedFolderChangedEventArgs e)
        {
            controlFileListView.FolderName = e.Path;
            ItemData.RootPath = e.Path;
        }

        private void userControlFolderView_FolderContentChanged(object sender, FolderContentChangedEventArgs e)
        {
            // Reloads the list only when the changed folder is the one on display.
            if (e.Path == controlFileListView.FolderName)
            {
                controlFileListView.ReLoadItems();
            }
        }

        /// <summary>
        /// The parameter type is fully qualified because the nested AddPathNodeEventArgs below
        /// hides the library class of the same name. The path is rewrapped with the parent element
        /// and passed on.
        /// </summary>
        private void userControlFolderView_AddPathNode(object sender, utilUIDotNet.Controls.Basic.AddPathNodeEventArgs e)
        {
            AddPathNodeEventArgs args = new AddPathNodeEventArgs(ItemData.ParentElement, e.Path);
            Callback(args);
        }

        private void userControlFolderView_RemovePathNode(object sender, utilUIDotNet.Controls.Basic.RemovePathNodeEventArgs e)
        {
            RemovePathNodeEventArgs args = new RemovePathNodeEventArgs(ItemData.ParentElement, e.Path);
            Callback(args);
        }

        /// <summary>
        /// A checked toggle means recent-files mode, so the data flag is stored as the inverse.
        /// </summary>
        private void LRU_CheckedChanged(object sender, EventArgs e)
        {
            ItemData.ShowFilesFromRootPath = !LRU.Checked;
        }

        private void AbsScale_CheckedChanged(object sender, EventArgs e)
        {
            LoadMethodChangedEventArgs args;
            if (ItemData != null && ItemData.ParentElement != null)
            {
                // The flag passed as absolute is the inverse of the check box. A checked box
                // therefore sends false.
                args = new LoadMethodChangedEventArgs(ItemData.ParentElement, !AbsScale.Checked);
                Callback(args);
            }
            else
            {
                args = new LoadMethodChangedEventArgs(null, !AbsScale.Checked);
                Callback(args);
            }
        }

        private void controlFileListView_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a press that lands on an item reports a selection, and only when a parent
            // element is bound. The position is recorded either way.
            ListViewHitTestInfo hitTest = controlFileListView.HitTest(e.Location);
            if (hitTest.Item != null)
            {
                if (ItemData != null && ItemData.ParentElement != null)
                {
                    // select node
                    string name = hitTest.Item.Tag as string;

                    FileListSelectionChangedEventArgs args = new FileListSelectionChangedEventArgs(ItemData.ParentElement, name);
                    Callback(args);
                }
            }
            mouseDownPos = e.Location;
        }

        private void controlFileListView_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void panelTop_Paint(object sender, PaintEventArgs e)
        {

        }

        private void userControlFolderView_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData also carries the modifier keys, so only a plain F4 rebuilds the tree from
            // RootPath.
            if (e.KeyData == Keys.F4)
            {
                userControlFolderView.RefreshTree(ItemData.RootPath);
            }
        }

        private void controlFileListView_OnSetToolTipText(ControlFileListView listView, string file, out string text)
        {
            // The file path goes out in Text. The result stays empty unless a handler marks the
            // call handled and returns non-empty text; for example, handled with an empty Text
            // still gives no tooltip.
            FileToolTipEventArgs args = new FileToolTipEventArgs(ItemData.ParentElement);
            text = "";
            args.Text = file;
            Callback(args);

            if (args.Handled)
            {
                if (args.Text != null && args.Text.Length > 0)
                {
                    text = args.Text;
                }
            }
        }

        private void controlFileListView_OnValidateFile(string file, out bool isValid)
        {
            // ValidateFileEventArgs starts with IsValid set to true, so a file counts as valid
            // unless a handler clears the flag.
            ValidateFileEventArgs args = new ValidateFileEventArgs(ItemData.ParentElement, file);
            Callback(args);
            isValid = args.IsValid;
        }

        private void userControlFolderView_OnSizeChangedOnClick(object sender, UserControlFolderView.SizeChangedOnClickEventArgs e)
        {
            int height = e.ChangedSize.Height;

            // A request at least as tall as the current client area is rescaled by the ratio of
            // the current client height to the one last recorded. The first request is used
            // unchanged, because controlHeight is still 0.
            if (height >= splitContainer.ClientRectangle.Height && controlHeight > 0)
            {
                height = (int)(height * (splitContainer.ClientRectangle.Height / controlHeight));
            }

            // The controlHeight field is a double, so the ratio is not truncated by integer
            // division. Example: client height was 400 and is now 300, and the request is 350. The
            // height becomes 350 * 0.75 = 262, and the splitter distance becomes 38 less the splitter width.
            controlHeight = splitContainer.ClientRectangle.Height;

            // The split is horizontal, so SplitterDistance is the height of the file list. The
            // folder tree gets the bottom `height` pixels below the splitter, at most all of them.
            splitContainer.SplitterDistance = Math.Max(0, splitContainer.ClientRectangle.Height - height - splitContainer.SplitterWidth);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panel is added after the split container, so the top panel docks first and the split
        /// container fills what is left below it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.controlFileListView = new utilUIDotNet.Controls.ControlFileListView();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.userControlFolderView = new utilUIDotNet.UserControls.Basic.UserControlFolderView();
            this.panelTop = new System.Windows.Forms.Panel();
            this.LRU = new System.Windows.Forms.CheckBox();
            this.AbsScale = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlFileListView
            // 
            this.controlFileListView.BackColor = System.Drawing.SystemColors.Window;
            this.controlFileListView.CanLoad = true;
            this.controlFileListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlFileListView.FileFilter = "";
            this.controlFileListView.FolderName = "C:\\Program Files (x86)\\Microsoft Visual Studio 8\\Common7\\IDE";
            this.controlFileListView.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.controlFileListView.Location = new System.Drawing.Point(0, 0);
            this.controlFileListView.Margin = new System.Windows.Forms.Padding(1);
            this.controlFileListView.MultiSelect = false;
            this.controlFileListView.Name = "controlFileListView";
            this.controlFileListView.ShowItemToolTips = true;
            this.controlFileListView.Size = new System.Drawing.Size(302, 229);
            this.controlFileListView.Spacing = new System.Drawing.Size(5, 25);
            this.controlFileListView.TabIndex = 0;
            this.controlFileListView.Text = "ControlFileListView";
            this.controlFileListView.ThumbBorderColor = System.Drawing.Color.Wheat;
            this.controlFileListView.ThumbNailSize = 80;
            this.controlFileListView.TileSize = new System.Drawing.Size(80, 80);
            this.controlFileListView.UseCompatibleStateImageBehavior = false;
            this.controlFileListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.controlFileListView_MouseDown);
            this.controlFileListView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.controlFileListView_MouseMove);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 28);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.controlFileListView);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.userControlFolderView);
            this.splitContainer.Panel2MinSize = 0;
            this.splitContainer.Size = new System.Drawing.Size(302, 463);
            this.splitContainer.SplitterDistance = 229;
            this.splitContainer.TabIndex = 1;
            // 
            // userControlFolderView
            // 
            this.userControlFolderView.AllowDrop = true;
            this.userControlFolderView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userControlFolderView.Enabled = false;
            this.userControlFolderView.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.userControlFolderView.HideSelection = false;
            this.userControlFolderView.Location = new System.Drawing.Point(0, 0);
            this.userControlFolderView.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.userControlFolderView.Name = "userControlFolderView";
            this.userControlFolderView.Size = new System.Drawing.Size(302, 230);
            this.userControlFolderView.Sorted = true;
            this.userControlFolderView.TabIndex = 0;
            this.userControlFolderView.SelectedFolderChanged += new utilUIDotNet.UserControls.Basic.UserControlFolderView.SelectedFolderChangedEventHandler(this.userControlFolderView_SelectedFolderChanged);
            this.userControlFolderView.FolderContentChanged += new utilUIDotNet.UserControls.Basic.UserControlFolderView.FolderContentChangedEventHandler(this.userControlFolderView_FolderContentChanged);
            this.userControlFolderView.OnAddPathNode += new utilUIDotNet.UserControls.Basic.UserControlFolderView.AddPathNodeEventHandler(this.userControlFolderView_AddPathNode);
            this.userControlFolderView.OnRemovePathNode += new utilUIDotNet.UserControls.Basic.UserControlFolderView.RemovePathNodeEventHandler(this.userControlFolderView_RemovePathNode);
            this.userControlFolderView.OnSizeChangedOnClick += new utilUIDotNet.UserControls.Basic.UserControlFolderView.SizeChangedOnClickEventHandler(this.userControlFolderView_OnSizeChangedOnClick);
            this.userControlFolderView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.userControlFolderView_KeyDown);
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.LRU);
            this.panelTop.Controls.Add(this.AbsScale);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(302, 28);
            this.panelTop.TabIndex = 2;
            this.panelTop.Paint += new System.Windows.Forms.PaintEventHandler(this.panelTop_Paint);
            // 
            // LRU
            // 
            this.LRU.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LRU.Appearance = System.Windows.Forms.Appearance.Button;
            this.LRU.AutoSize = true;
            this.LRU.Location = new System.Drawing.Point(136, 0);
            this.LRU.Name = "LRU";
            this.LRU.Size = new System.Drawing.Size(166, 25);
            this.LRU.TabIndex = 1;
            this.LRU.Text = "CAD#10040#Zuletzt geladen";
            this.LRU.UseVisualStyleBackColor = true;
            this.LRU.CheckedChanged += new System.EventHandler(this.LRU_CheckedChanged);
            // 
            // AbsScale
            // 
            this.AbsScale.AutoSize = true;
            this.AbsScale.Location = new System.Drawing.Point(3, 4);
            this.AbsScale.Name = "AbsScale";
            this.AbsScale.Size = new System.Drawing.Size(143, 19);
            this.AbsScale.TabIndex = 0;
            this.AbsScale.Text = "CAD#2814#Skalierung";
            this.AbsScale.UseVisualStyleBackColor = true;
            this.AbsScale.CheckedChanged += new System.EventHandler(this.AbsScale_CheckedChanged);
            // 
            // UserControlElementTreeMgrBibItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.panelTop);
            this.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.Name = "UserControlElementTreeMgrBibItem";
            this.Size = new System.Drawing.Size(302, 491);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Carries a file path to the handler and the tooltip text back in Text. The constructor's
        /// empty text is overwritten by the caller.
        /// </summary>
        public class FileToolTipEventArgs : ElementCallbackArgs
        {
            private string text;

            public string Text
            {
                get { return text; }
                set { text = value; }
            }

            public FileToolTipEventArgs(UserControlElement element)
                : base(element)
            {
                this.text = "";
            }
        }

        /// <summary>
        /// Asks the handler whether a file may be listed in FileName; the answer comes back through
        /// IsValid.
        /// </summary>
        public class ValidateFileEventArgs : ElementCallbackArgs
        {
            private string fileName;
            private bool isValid;

            public string FileName
            {
                get { return fileName; }
            }

            public bool IsValid
            {
                get { return isValid; }
                set { isValid = value; }
            }

            public ValidateFileEventArgs(UserControlElement element, string file)
                : base(element)
            {
                this.fileName = file;
                // Defaults to valid, so an unanswered callback accepts the file.
                this.isValid = true;
            }
        }

        /// <summary>
        /// Reports a path that the folder tree wants added as a path node, tagged with the element
        /// that owns the item.
        /// </summary>
        public class AddPathNodeEventArgs : UserControlElementItem.ItemEventArgs
        {
            private string path;

            public string Path
            {
                get { return path; }
            }

            public AddPathNodeEventArgs(UserControlElement element, string path)
                : base(element)
            {
                this.path = path;
            }
        }

        /// <summary>
        /// Reports a path that the folder tree wants removed from the path nodes, tagged with the
        /// owning element.
        /// </summary>
        public class RemovePathNodeEventArgs : UserControlElementItem.ItemEventArgs
        {
            private string path;

            public string Path
            {
                get { return path; }
            }

            public RemovePathNodeEventArgs(UserControlElement element, string path)
                : base(element)
            {
                this.path = path;
            }
        }

        /// <summary>
        /// Pairs a file name with the mouse arguments of a double click on the file list.
        /// </summary>
        public class FileListDoubleClickEventArgs : UserControlElementItem.ItemEventArgs
        {
            private MouseEventArgs mouseEventArgs;
            private string fileName;
            public MouseEventArgs MouseEventArgs
            {
                get { return mouseEventArgs; }
            }
            public string FileName
            {
                get { return fileName; }
            }

            public FileListDoubleClickEventArgs(UserControlElement element, string fileName, MouseEventArgs mouseEventArgs)
                : base(element)
            {
                this.fileName = fileName;
                this.mouseEventArgs = mouseEventArgs;
            }
        }

        /// <summary>
        /// Sent by the mouse-down handler with the Tag of the item that was hit. It is null when
        /// that Tag is not a string.
        /// </summary>
        public class FileListSelectionChangedEventArgs : UserControlElementItem.ItemEventArgs
        {
            private string fileName;
            public string FileName
            {
                get { return fileName; }
            }

            public FileListSelectionChangedEventArgs(UserControlElement element, string fileName)
                : base(element)
            {
                this.fileName = fileName;
            }
        }

        /// <summary>
        /// Holds whatever flag the sender supplies. This item passes the inverse of the AbsScale
        /// check box.
        /// </summary>
        public class LoadMethodChangedEventArgs : UserControlElementItem.ItemEventArgs
        {
            private bool absolute;
            public bool isAbsolute
            {
                get
                {
                    return absolute;
                }
            }

            public LoadMethodChangedEventArgs(UserControlElement element, bool absolute) : base(element)
            {
                this.absolute = absolute;
            }
        }

        /// <summary>
        /// Drag-start arguments that add the name of the file being dragged.
        /// </summary>
        public class FileListDragStartEventArgs : UserControlElementItem.DragStartEventArgs
        {
            protected string fileName;

            public string FileName
            {
                get { return fileName; }
            }

            public FileListDragStartEventArgs(UserControlElement element, string name)
                : base(element)
            {
                this.fileName = name;
            }
        }
    }
}
