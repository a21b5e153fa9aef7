/*
 * Shows storeys in one of three views that fill the same area: a tree, a table and a section
 * panel. DisplayStyle decides which one is visible. The constructor builds the views, gives both
 * element views the same two menu strips and starts in Table. Once LoadUIConfig has run, each
 * style change is saved through SaveUIConfig. While the section panel shows, painting and resizing
 * stretch its child windows to the panel's client area.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CutilDotNet.Util;
using utilUIDotNet.Config;
using utilUIDotNet.UserControls;
using utilUIDotNet.Controls;
using System.Runtime.CompilerServices;

namespace cadUIDotNet.Manager
{
    public class FormMgrStorey : FormMgrBase
    {
        public enum DisplayStyleType
        {
            Table,
            Tree,
            Section,
            Last
        }

        private DisplayStyleType displayStyle;
        private DisplayStyleType lastDisplayStyle;
        private UserControlMgrStoreyContextMenu mgrStoreyContextMenu;
        /// <summary>
        /// Stays false until LoadUIConfig finishes, so the style changes made by the constructor
        /// and by loading are not written back to the config.
        /// </summary>
        private bool isInitialized;
        /// <summary>
        /// Kept in a field so the delegate handed to EnumChildWindows stays referenced while the
        /// native side calls it. Each form has its own, so disposing one form leaves the others'.
        /// </summary>
        private API.Proc.EnumChild enumProc;
        private IContainer components;
        private UserControlElementTreeMgrStorey userControlElementTreeMgrStorey;
        private UserControlElementTableMgrStorey userControlElementTableMgrStorey;
        private ControlPanel controlPanelHeightSection;

        public DisplayStyleType DisplayStyle
        {
            get
            {
                return displayStyle;
            }
            // Last is a request, not a stored style. It resolves to lastDisplayStyle. Leaving Table
            // or Tree stores that view there and leaving Section does not, so Last after Section
            // returns to the earlier Table or Tree view.
            set
            {
                if (displayStyle != value)
                {
                    if (value == DisplayStyleType.Last)
                    {
                        // Example: in Table with Tree stored, Last shows Tree and leaves Tree
                        // stored, so a second Last keeps Tree shown.
                        value = lastDisplayStyle;
                    }
                    else if (displayStyle != DisplayStyleType.Section)
                    {
                        lastDisplayStyle = displayStyle;
                    }

                    displayStyle = value;
                    userControlElementTreeMgrStorey.Visible = value == DisplayStyleType.Tree;
                    userControlElementTableMgrStorey.Visible = value == DisplayStyleType.Table;
                    controlPanelHeightSection.Visible = value == DisplayStyleType.Section;
                    if (isInitialized)
                    {
                        SaveUIConfig();
                    }
                }

                // Refresh runs even when the style is unchanged, so assigning the current style
                // only repaints; with Section visible, that repaint also resizes the panel's
                // children through OnPaint.
                Refresh();
            }
        }

        public UserControlMgrStoreyContextMenu MgrStoreyContextMenu => mgrStoreyContextMenu;

        public UserControlElementTree Tree => userControlElementTreeMgrStorey;

        public UserControlElementTable Table => userControlElementTableMgrStorey;

        public ControlPanel ControlPanelHeightSection => controlPanelHeightSection;

        public FormMgrStorey()
        {
            InitializeComponent();
            if (enumProc == null)
            {
                enumProc = UpdateChildWindows;
            }

            mgrStoreyContextMenu = new UserControlMgrStoreyContextMenu();
            AddElement(userControlElementTreeMgrStorey);
            AddElement(userControlElementTableMgrStorey);
            // Tree and table share one pair of strips: the general one as ElementContextMenu and
            // the per-item one as ElementItemContextMenu.
            userControlElementTreeMgrStorey.ElementContextMenu = mgrStoreyContextMenu.ControlContextMenuStrip;
            userControlElementTreeMgrStorey.ElementItemContextMenu = mgrStoreyContextMenu.ControlContextMenuStripForItems;
            userControlElementTableMgrStorey.ElementContextMenu = mgrStoreyContextMenu.ControlContextMenuStrip;
            userControlElementTableMgrStorey.ElementItemContextMenu = mgrStoreyContextMenu.ControlContextMenuStripForItems;
            // The field defaults to Table, which would make the assignment below a no-op. Seeding
            // Tree makes it a real change, so the setter sets each view's Visible flag and stores
            // Tree as the previous view.
            displayStyle = DisplayStyleType.Tree;
            DisplayStyle = DisplayStyleType.Table;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                enumProc = null;
            }

            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (controlPanelHeightSection.Visible)
            {
                // The panel's handle is both the window whose children are walked and the callback
                // argument, so UpdateChildWindows can find the panel again through
                // Control.FromHandle.
                API.EnumChildWindows(controlPanelHeightSection.Handle, enumProc, controlPanelHeightSection.Handle);
            }
        }

        private void controlPanelHeightSection_SizeChanged(object sender, EventArgs e)
        {
            if (controlPanelHeightSection.Visible)
            {
                API.EnumChildWindows(controlPanelHeightSection.Handle, enumProc, controlPanelHeightSection.Handle);
            }
        }

        /// <summary>
        /// Called once per child window. It returns false to end the walk only when a handle is
        /// zero. A handle that Control.FromHandle cannot map leaves that child unchanged, and the
        /// walk goes on.
        /// </summary>
        private static bool UpdateChildWindows(IntPtr hWnd, IntPtr lParam)
        {
            if (hWnd == IntPtr.Zero || lParam == IntPtr.Zero)
            {
                return false;
            }

            Control control = Control.FromHandle(lParam);
            if (control != null)
            {
                API.SetWindowPos(hWnd, lParam, 0, 0, control.ClientSize.Width, control.ClientSize.Height, 16898u);
            }

            return true;
        }

        public void TriggerSaveUIConfig()
        {
            SaveUIConfig();
        }

        protected override void SaveUIConfig()
        {
            using (UtConfig utConfig = new UtConfig(Name))
            {
                // Section is saved as false, the same as Table, so a form closed in Section
                // reopens in Table after LoadUIConfig.
                utConfig.ChgBool("usingTree", displayStyle == DisplayStyleType.Tree);
                if (userControlElementTableMgrStorey != null)
                {
                    utConfig.ChgBool("showItemNames", userControlElementTableMgrStorey.ShowItemNames);
                }
            }

            base.SaveUIConfig();
        }

        protected override void LoadUIConfig()
        {
            using (UtConfig utConfig = new UtConfig(Name))
            {
                bool usingTree = false;
                utConfig.GetBool("usingTree", ref usingTree);
                DisplayStyle = (usingTree ? DisplayStyleType.Tree : DisplayStyleType.Table);
                if (userControlElementTableMgrStorey != null)
                {
                    bool showItemNames = false;
                    utConfig.GetBool("showItemNames", ref showItemNames);
                    userControlElementTableMgrStorey.ShowItemNames = showItemNames;
                }
            }

            // This is set only after the stored values are applied, so the DisplayStyle assignment
            // above does not save what was just read.
            isInitialized = true;
            base.LoadUIConfig();
        }

        /// <summary>
        /// All three views get the same location, size and Fill docking, and each SetChildIndex
        /// call moves one view to index 0. Visibility comes from DisplayStyle, not from this order.
        /// </summary>
        private void InitializeComponent()
        {
            userControlElementTreeMgrStorey = new cadUIDotNet.Manager.UserControlElementTreeMgrStorey();
            userControlElementTableMgrStorey = new cadUIDotNet.Manager.UserControlElementTableMgrStorey();
            controlPanelHeightSection = new utilUIDotNet.Controls.ControlPanel();
            SuspendLayout();
            userControlElementTreeMgrStorey.AllowDrop = true;
            userControlElementTreeMgrStorey.BackColor = System.Drawing.Color.White;
            userControlElementTreeMgrStorey.ContextMenuStripCount = 2;
            userControlElementTreeMgrStorey.Dock = System.Windows.Forms.DockStyle.Fill;
            userControlElementTreeMgrStorey.ElementContextMenu = null;
            userControlElementTreeMgrStorey.ElementItemContextMenu = null;
            userControlElementTreeMgrStorey.EnabledTree = false;
            userControlElementTreeMgrStorey.ExtendStateClosedArrowImageIndex = 0;
            userControlElementTreeMgrStorey.ExtendStateOpenArrowImageIndex = 0;
            userControlElementTreeMgrStorey.Font = new System.Drawing.Font("Arial", 8F);
            userControlElementTreeMgrStorey.LevelShifting = 16;
            userControlElementTreeMgrStorey.Location = new System.Drawing.Point(0, 25);
            userControlElementTreeMgrStorey.MultiSelect = false;
            userControlElementTreeMgrStorey.Name = "userControlElementTreeMgrStorey";
            userControlElementTreeMgrStorey.Size = new System.Drawing.Size(287, 341);
            userControlElementTreeMgrStorey.TabIndex = 0;
            userControlElementTreeMgrStorey.Updating = false;
            userControlElementTreeMgrStorey.Version = 0u;
            userControlElementTableMgrStorey.AllowDrop = true;
            userControlElementTableMgrStorey.BackColor = System.Drawing.Color.White;
            userControlElementTableMgrStorey.ColumnHeight = 0;
            userControlElementTableMgrStorey.ColumnPosition = utilUIDotNet.UserControls.UserControlElementTable.DockingPosition.Top;
            userControlElementTableMgrStorey.ContextMenuStripCount = 2;
            userControlElementTableMgrStorey.Dock = System.Windows.Forms.DockStyle.Fill;
            userControlElementTableMgrStorey.ElementContextMenu = null;
            userControlElementTableMgrStorey.ElementItemContextMenu = null;
            userControlElementTableMgrStorey.EnabledTable = false;
            userControlElementTableMgrStorey.Font = new System.Drawing.Font("Arial", 8F);
            userControlElementTableMgrStorey.HorizontalScrollEnabled = true;
            userControlElementTableMgrStorey.Location = new System.Drawing.Point(0, 25);
            userControlElementTableMgrStorey.MultiSelect = false;
            userControlElementTableMgrStorey.Name = "userControlElementTableMgrStorey";
            userControlElementTableMgrStorey.RowWidth = 0;
            userControlElementTableMgrStorey.ShowColumns = true;
            userControlElementTableMgrStorey.ShowGrid = true;
            userControlElementTableMgrStorey.ShowItemNames = false;
            userControlElementTableMgrStorey.ShowRows = true;
            userControlElementTableMgrStorey.Size = new System.Drawing.Size(287, 341);
            userControlElementTableMgrStorey.TabIndex = 1;
            userControlElementTableMgrStorey.Updating = false;
            userControlElementTableMgrStorey.Version = 0u;
            userControlElementTableMgrStorey.VerticalScrollEnabled = true;
            controlPanelHeightSection.BorderColor = System.Drawing.Color.Empty;
            controlPanelHeightSection.BorderStyle = utilUIDotNet.Controls.BorderStyle.None;
            controlPanelHeightSection.Dock = System.Windows.Forms.DockStyle.Fill;
            controlPanelHeightSection.Location = new System.Drawing.Point(0, 25);
            controlPanelHeightSection.Name = "controlPanelHeightSection";
            controlPanelHeightSection.Size = new System.Drawing.Size(287, 341);
            controlPanelHeightSection.TabIndex = 2;
            controlPanelHeightSection.SizeChanged += new System.EventHandler(controlPanelHeightSection_SizeChanged);
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(287, 366);
            Controls.Add(controlPanelHeightSection);
            Controls.Add(userControlElementTableMgrStorey);
            Controls.Add(userControlElementTreeMgrStorey);
            Name = "FormMgrStorey";
            Text = "FormMgrStorey";
            base.Controls.SetChildIndex(userControlElementTreeMgrStorey, 0);
            base.Controls.SetChildIndex(userControlElementTableMgrStorey, 0);
            base.Controls.SetChildIndex(controlPanelHeightSection, 0);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
