/*
 * A row of a property manager tree. It places an optional property editor control to the right of
 * a vertical splitter that follows the owning tree's value column. It paints dotted connector
 * lines and a selection or highlight stripe over the label area, and it turns clicks into expand
 * toggles or host callbacks. Each base update runs UpdateControl, which first drops child controls
 * of data shown earlier and then shows the current one. Painting uses GetPropertyParent to find
 * the nearest ancestor row that holds property data. Clicks on images past the first reach the
 * host through PropertyImageItemClickedEventArgs, which carries the row's first text, the image
 * index and a command string.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using cadUIDotNet.Property;
using CutilDotNet.Util;
using utilUIDotNet.UserControls;

namespace cadUIDotNet.Manager
{
    [ToolboxItem(false)]
    public class UserControlElementTreeMgrPropertyItem : UserControlElementTreeItem
    {
        /// <summary>
        /// Command names offered to callers. Some values differ from their names, such as
        /// CalcUpdate being "UpdateCalc" and RecordSeparator being "DBSep", so code matching on
        /// them must use the value.
        /// </summary>
        public const String
              ConstCommandAttrToScr = "AttrToScr"
        , ConstCommandAddAttrToPos = "AddAttrToPos"
        , ConstCommandDelAttrFromPos = "DelAttrFromPos"
        , ConstCommandAttrToIdentParts = "AttrToIdentParts"
        , ConstCommandConfigure = "Configure"
        , ConstCommandExtended = "Extended"
        , ConstCommandSeparator = "Separator"
        , ConstCommandNewParam = "NewParam"
        , ConstCommandDeleteParam = "DeleteParam"
        , ConstCommandModifyParam = "ModifyParam"
        , ConstCommandSpecial = "Special"
        , ConstCommandSaveToCopies = "SaveToCopies"
        , ConstCommandAddCalc = "AddCalc"
        , ConstCommandAddRecord = "AddRecord"
        , ConstCommandDefineAttr = "DefineAttr"
        , ConstCommandAddAttr = "AddAttr"
        , ConstCommandShowAttr = "ShowAttr"
        , ConstCommandDelete = "Delete"
        , ConstCommandCalcUpdate = "UpdateCalc"
        , ConstCommandCalcSeparator = "CalcSep"
        , ConstCommandDBDSeparator = "DBDSep"
        , ConstCommandRecordSeparator = "DBSep"
        , ConstCommandShowInfo = "ShowInfo"
        ;

        public UserControlElementTreeMgrPropertyItem()
        {
            InitializeComponent();
        }
        #region members
        /// <summary>
        /// Hides the base property with a typed view. A null base value stays null, but base data
        /// of another type makes the cast throw.
        /// </summary>
        public new UserControlElementTreeMgrPropertyItemData ItemData
        {
            get => (UserControlElementTreeMgrPropertyItemData)base.ItemData;
        }
        #endregion

        #region update
        private void UpdateControl(UserControlElementTreeMgrPropertyItemData itemData, Boolean sizeChanged)
        {
            // The property control sits right of the tree's splitter; controls of data shown here
            // before are taken out.
            UserControlPropertyBaseData propertyData = itemData.PropertyItemData;
            // ToList takes a snapshot first, because removing from Controls while enumerating it
            // directly would throw. When the row has no property data, every element-item child is
            // removed.
            foreach (UserControlElementItem control in Controls.OfType<UserControlElementItem>().ToList())
            {
                if (propertyData == null || control != propertyData.Control)
                    Controls.Remove(control);
            }
            // OnPaint reads this count to decide whether the stripe stops at the splitter or spans
            // the full width.
            itemData.VSplitterCount = propertyData != null ? 1 : 0;
            if (propertyData != null && itemData.ParentElement is UserControlElementTreeMgrProperty tree)
            {
                // Converts the tree's value column into this row's coordinates. For example,
                // ValuePosX 150 and Left 20 give x 130, so the splitter sits at 130 and the editor
                // starts at 131. A row indented past the column clamps x to 0. Math.Max(1, ...)
                // keeps the editor width at least 1 when the row is narrower than x.
                Int32 x = Math.Max(0, tree.ValuePosX - Left);
                itemData.GetVSplitterItem(0).Left = x;
                ShowSubItem(propertyData, new Rectangle(x + 1, 0, Math.Max(1, Width - x - 1), Height));
            }
        }
        protected override void UpdateControl(UpdateControlArgs args)
        {
            base.UpdateControl(args);
            // Only typed data gets the splitter and editor placement; any other data gets just the
            // base update.
            if (args.ItemData != null && args.ItemData is UserControlElementTreeMgrPropertyItemData)
            {
                this.UpdateControl(((UserControlElementTreeMgrPropertyItemData)args.ItemData), args.SizeChanged);
            }
        }

        #endregion

        #region mouse
        /// <summary>
        /// Linked rows never change their expanded state from here.
        /// </summary>
        private void ToggleExpand()
        {
            if (ItemData != null && !ItemData.Linked)
            {
                ItemData.Expanded = !ItemData.Expanded;
            }
        }

        protected override void ImageItemMouseClick(int index, MouseEventArgs e)
        {
            // Image 0 is the leading column. The row is restored to its root item before the
            // toggle, and the toggle still runs (and ignores linked rows).
            if (index == 0)//before start
            {
                if (ItemData != null && !ItemData.Linked)
                {// we click on the | -> go to the root item of ths line
                    ItemData.RestoreItem(true);
                }
                ToggleExpand();
            }
            else
            {
                // Every other image reports to the host with an empty command.
                ExecutePropertyImageItemClicked(index, "");
            }
        }
        protected override void ImageItemMouseHover(int index, MouseEventArgs e)
        {
            base.ImageItemMouseHover(index, e);
            // Resetting first keeps text from an earlier image from lingering; an image with empty
            // tooltip text hides the tooltip.
            ItemData.ToolTip.ResetToolTip();
            if (ItemData.GetImageItem(index).ToolTipText.Length > 0)
            {
                ItemData.ToolTip.ToolTipText = ItemData.GetImageItem(index).ToolTipText;
                ItemData.ToolTip.ShowToolTip = true;
            }
            else
            {
                ItemData.ToolTip.ShowToolTip = false;
            }
            ItemData.ToolTip.SetToolTip(this, this.PointToScreen(e.Location));
        }
        protected override void ImageItemMouseLeave(int index, MouseEventArgs e)
        {
            base.ImageItemMouseLeave(index, e);
            ItemData.ToolTip.ResetToolTip();
        }
        #endregion

        #region PaintEvents
        /// <summary>
        /// These empty overrides stop the base selection and highlight painting, because OnPaint
        /// draws its own stripe instead.
        /// </summary>
        protected override void OnPaintSelection(Graphics graphics){
        }
        protected override void OnPaintHighlight(Graphics graphics)
        {
        }
    
        protected override void OnPaint(PaintEventArgs e)
        {//we want to paint our property strip in the left hand side of <this>
            // Only rows under a parent item get lines and a stripe; top-level rows go straight to
            // base painting.
            if (ItemData != null && this.Size.Height > 0 && ItemData.ParentCollection != null && ItemData.ParentCollection.ParentItem != null) {
                using (Pen linePen = new Pen(utilUIDotNet.utilUI.Colors.PropertyItemLineColor))
                {
                    linePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    // Draws the dotted line at x 0 only for a row that holds property data and is
                    // indented.
                    if (ItemData.PropertyItemData != null && this.Left > 0)
                    {//paint dotted line on far left to the end of this item if we are in part of a property we want to visualize it since we are a real property and not only group of it
                        e.Graphics.DrawLine(linePen, 0, 0, 0, Height);
                    }
                    UserControlElementTreeMgrPropertyItemData propertyParent = null;
                    GetPropertyParent(out propertyParent);
                    if (propertyParent != null && propertyParent.Expanded && ItemData.ParentElement != null && ItemData.ParentElement is UserControlElementTreeMgrProperty)
                    {
                        // Draws on the parent's surface in the parent's coordinates, because the
                        // connector at Left - 8 lies outside this control.
                        using (Graphics tmpGraphics = ItemData.ParentElement.CreateGraphics())
                        {//left vertical 
                            tmpGraphics.DrawLine(linePen, Left - 8, Top, Left - 8, Bottom);
                            UserControlElementTreeItemData lastPropertyChild = propertyParent.GetLastPropertyChild();
                            // The short horizontal line closes the bracket, so it is drawn only
                            // under the ancestor's last property child.
                            if (lastPropertyChild != null && lastPropertyChild == ItemData)
                            {//bottom line
                                tmpGraphics.DrawLine(linePen, Left - 8, Bottom - 1, Left, Bottom - 1);
                            }
                        }
                    }
                    // Sizes the stripe. With a splitter at 130 and a first text 18 high, the
                    // stripe is 131 by 19. Without a splitter it spans the client width, and a row
                    // with no text fills the whole client area.
                    Int32 w = 0;
                    Int32 h = 0;
                    if (ItemData.TextCount > 0) {
                        h = ItemData.GetTextItem(0).Height;
                        if (ItemData.VSplitterCount > 0)
                        {
                            w = ItemData.GetVSplitterItem(0).Left;
                        }
                        else
                        {
                            w = this.ClientRectangle.Width;
                        }
                    }else{
                        w = this.ClientRectangle.Width;
                        h = this.ClientRectangle.Height;
                    }
                    Rectangle stripe = new Rectangle(0, 0, w+1, h+1);
                    // Selection takes precedence over highlight and uses 75 instead of 40.
                    if (ItemData.Selected && ItemData.Selectable) {//paint selection
                        DrawGradientBrush(e.Graphics, stripe, SystemColors.Highlight, 75);
                    }else if (ItemData.Highlighted && ItemData.Highlightable){//paint highlighted
                        DrawGradientBrush(e.Graphics, stripe, SystemColors.Highlight, 40);
                    }
                } 
            }
            // Base painting runs last, so its content lies over the stripe.
            base.OnPaint(e);
        }
        
        /// <summary>
        /// The search starts at the parent, not at this row. It climbs while ancestors are property
        /// rows and stops at the first one holding PropertyItemData. It yields null if it reaches a
        /// different data type or a root first.
        /// </summary>
        internal void GetPropertyParent(out  UserControlElementTreeMgrPropertyItemData propertyParent)
        {
            propertyParent = null;
            if (ItemData != null && ItemData.ParentCollection != null && ItemData.ParentCollection.ParentItem != null)
            {
                UserControlElementTreeItemData tmpItem = ItemData.ParentCollection.ParentItem;
                while (tmpItem != null && tmpItem is UserControlElementTreeMgrPropertyItemData)
                {
                    UserControlElementTreeMgrPropertyItemData mgrPropItem = ((UserControlElementTreeMgrPropertyItemData)tmpItem);
                    if (mgrPropItem.PropertyItemData != null)
                    {//found the property parent
                        propertyParent = mgrPropItem;
                        tmpItem = null;
                    }else if (tmpItem.ParentCollection != null)
                    {
                        tmpItem = tmpItem.ParentCollection.ParentItem;
                    }else{
                        tmpItem = null;
                    }
                }                
            }
        }
        #endregion

        #region eventHandling
        protected override void TextItemMouseClick(Int32 index, MouseEventArgs e)
        {//move to parent when we click on a textitem of our child-items
            // Only the left button restores and toggles, and toggling needs at least one child.
            // The base handler runs for every button.
            if (e.Button == MouseButtons.Left && ItemData != null)
            {
                if (!ItemData.Linked)
                {// we click on the | -> go to the root item of ths line
                    ItemData.RestoreItem(true);
                }
                if(ItemData.Items!=null&&ItemData.Items.Count>0){
                    ToggleExpand();
                }
            }
            base.TextItemMouseClick(index, e);
        }
        /// <summary>
        /// The host decides through the callback. This control is returned only when the host marks
        /// the event handled; otherwise null means no tooltip.
        /// </summary>
        public override Control FillToolTip(EventArgs e)
        {
            Control ctrl = null;
            if (ItemData.ParentElement != null)
            {
                var ev = new ToolTipEventArgs(ItemData.ParentElement);
                Callback(ev);
                if (ev.Handled)
                {
                    ctrl = this;
                }
            }
            return ctrl;
        }

        /// <summary>
        /// Tells the host which image of which row was clicked.
        /// </summary>
        private void ExecutePropertyImageItemClicked(Int32 index, String command)
        {
            // Without a parent element to route through, the click is dropped.
            if (ItemData != null && ItemData.ParentElement != null)
            {
                Callback(new PropertyImageItemClickedEventArgs(ItemData.ParentElement, ItemData, index, command));
            }
        }

        /// <summary>
        /// Carries the click both as typed properties and as named callback parameters for the
        /// host.
        /// </summary>
        public class PropertyImageItemClickedEventArgs : ItemEventArgs
        {
            public UserControlElementTreeMgrPropertyItemData ItemData { get; }
            public Int32 Index { get; }
            public String Command { get; }

            public PropertyImageItemClickedEventArgs(UserControlElement element, UserControlElementTreeMgrPropertyItemData itemData, Int32 index, String command)
                : base(element)
            {
                ItemData = itemData;
                Index = index;
                Command = command;
                // A row with no text items sends an empty Item value.
                AddParam(new DotNetCallbackArgsParamString("Item", itemData.TextCount > 0 ? itemData.GetTextItem(0).Text : "", 256));
                AddParam(new DotNetCallbackArgsParamInt32("Index", index));
                AddParam(new DotNetCallbackArgsParamString("Command", command, 256));
            }
        }
        #endregion
        #region designer
        #region components
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components only on explicit disposal, then lets the base
            // release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Designer layout that sets font-based scaling and a default size, which the tree's layout
        /// may change later.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UserControlElementTreeMgrPropertyItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UserControlElementTreeMgrPropertyItem";
            this.Size = new System.Drawing.Size(222, 27);
            this.ResumeLayout(false);

        }
        
        #endregion

    }
}
