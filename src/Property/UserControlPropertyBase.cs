/*
 * Provides the base control for a property row: double-buffered user painting, a cached text
 * brush, tooltips built from the item data, and keyboard navigation where Tab and Shift+Tab move
 * down and up. Clicks and double clicks first select the enclosing tree-manager property item
 * through SelectParentItem, then raise the event, then select that item again. If the parent is a
 * UserControlPropertyContainerBase that adopts child clicks and the item is locked, the click goes
 * to that container instead. Hover goes to such a container whether the item is locked or not.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using utilUIDotNet.UserControls;
using static utilUIDotNet.utilUI;

namespace cadUIDotNet.Property
{
    [ToolboxItem(false)]
    public class UserControlPropertyBase : UserControlElementItem
    {
        /// <summary>
        /// Created on the first SetFontBrush call and reused after that; it stays null until then
        /// and is disposed together with the control.
        /// </summary>
        private SolidBrush fontBrush;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Maps Color.Empty to Transparent and reuses the existing brush, changing its Color only
        /// when it differs. Repeated paints with the same color therefore allocate nothing.
        /// </summary>
        protected void SetFontBrush(Color color)
        {
            if (color == Color.Empty)
                color = Color.Transparent;
            if (this.fontBrush == null)
                fontBrush = new SolidBrush(color);
            else
            {
                if (fontBrush.Color != color)
                    fontBrush.Color = color;
            }
        }
        /// <summary>
        /// Returns null until SetFontBrush has been called, so paint code must call SetFontBrush
        /// before it draws text.
        /// </summary>
        protected Brush FontBrush
        {
            get { return this.fontBrush; }
        }


        /// <summary>
        /// Carries the control that raised a hover or click, so a receiver of the event can read
        /// that control from Sender.
        /// </summary>
        public class PropertyContainerEventArgs : EventArgs
        {

            private object sender;
            public object Sender
            {
                get { return sender; }
            }

            public PropertyContainerEventArgs(object sender)
            {
                this.sender = sender;
            }

        } // PropertyContainerEventArgs

        // Constructor
        public UserControlPropertyBase()
            : base()
        {
            // Set up the control with user paint
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            this.fontBrush = null;
            InitializeComponent();
        }

        // Overwitten methods from UserControlElementItem
        protected override void Dispose(bool disposing)
        {
            // The brush is released only on an explicit dispose, together with the designer
            // components.
            if (disposing && fontBrush != null)
                fontBrush.Dispose();
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// True only when the parent is a UserControlPropertyContainerBase whose
        /// AdoptClickEventFromChild is set; any other parent, or no parent, gives false.
        /// </summary>
        private bool IsContainerAndAdopt()
        {
            if (this.Parent != null && this.Parent is UserControlPropertyContainerBase)
            {
                if (((UserControlPropertyContainerBase)this.Parent).AdoptClickEventFromChild)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Walks up the item-data parents until the next parent is a
        /// UserControlElementTreeMgrPropertyItemData. If one is found and it has a ParentElement,
        /// that item is selected at once. A null itemData, or a chain with no such ancestor, does
        /// nothing.
        /// </summary>
        internal void SelectParentItem(UserControlPropertyBaseData itemData)
        {
            if (itemData != null)
            {
                UserControlElementItemData data = itemData;
                // The loop has an empty body: it stops on the item whose Parent is the
                // tree-manager item, or on the topmost item when there is none.
                for (; data.Parent != null && !(data.Parent is Manager.UserControlElementTreeMgrPropertyItemData); data = data.Parent) ;
                if (data.Parent != null)
                {
                    Manager.UserControlElementTreeMgrPropertyItemData propertyData = (Manager.UserControlElementTreeMgrPropertyItemData)data.Parent;
                    if (propertyData.ParentElement != null)
                        propertyData.SelectItemNow();
                }
            }
        }


        // Standard click event
        protected override void OnClick(EventArgs e)
        {
            // If ItemData is not a UserControlPropertyBaseData, the click raises no Click event at
            // all.
            if (this.ItemData != null && this.ItemData is UserControlPropertyBaseData)
            {
                UserControlPropertyBaseData propertyData = (UserControlPropertyBaseData)this.ItemData;
                this.SelectParentItem(propertyData);
                // A locked item inside an adopting container hands the click to the container's
                // ExecuteClick and raises no Click of its own.
                if (this.IsContainerAndAdopt() && propertyData.Locked)
                    ((UserControlPropertyContainerBase)this.Parent).ExecuteClick(e);
                else
                    base.OnClick(e);
                // Selecting again after the handlers have run leaves the enclosing property item
                // selected even if a handler moved the selection meanwhile.
                this.SelectParentItem(propertyData);
            }
        }

        // Standard double click event
        protected override void OnDoubleClick(EventArgs e)
        {
            // Follows the same steps as OnClick, using the container's ExecuteDoubleClick.
            if (this.ItemData != null && this.ItemData is UserControlPropertyBaseData)
            {
                UserControlPropertyBaseData propertyData = (UserControlPropertyBaseData)this.ItemData;
                this.SelectParentItem(propertyData);
                if (this.IsContainerAndAdopt() && propertyData.Locked)
                    ((UserControlPropertyContainerBase)this.Parent).ExecuteDoubleClick(e);
                else
                    base.OnDoubleClick(e);
                this.SelectParentItem(propertyData);
            }
        }

        // Mouse is hovering over the control
        protected override void OnMouseHover(EventArgs e)
        {
            // The Locked state is not checked here: any adopting container receives the hover.
            if (this.IsContainerAndAdopt())
                ((UserControlPropertyContainerBase)this.Parent).OnMouseHover(e);
            else
                base.OnMouseHover(e);
        }

        // Standard key up event
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Shift+Tab becomes Up and Tab becomes Down. Right is passed on as a fresh Right
            // without modifiers. After any of these keys is handled, the parent element activates
            // its selected item. All other keys pass through unchanged.
            KeyEventArgs args = null;
            if (e.Shift && e.KeyCode == Keys.Tab)
                args = new KeyEventArgs(Keys.Up);
            else if (e.KeyCode == Keys.Tab)
                args = new KeyEventArgs(Keys.Down);
            else if (e.KeyCode == Keys.Right)
                args = new KeyEventArgs(Keys.Right);
            if (args != null)
            {
                base.OnKeyDown(args);
                if (this.ItemData != null && this.ItemData.ParentElement != null)
                    this.ItemData.ParentElement.ActivateSelectedItem();
            }
            else
                base.OnKeyDown(e);
        }

        // Fills a tooltip box from ItemData
        //  Returns the control from which the box show be positioned
        public override Control FillToolTip(EventArgs e)
        {
            // Reset the old tooltip text
            if (this.ItemData != null)
                this.ItemData.ToolTip.ResetToolTip();
            // When the propertyData type is correct, update its ToolTip members
            if (this.ItemData != null && this.ItemData is UserControlPropertyBaseData)
            {
                UserControlPropertyBaseData ControlItemData = (UserControlPropertyBaseData)this.ItemData;
                // Returns this control as the anchor only when ToolTipText is non-empty. Otherwise
                // the tooltip was just reset and null is returned.
                if (ControlItemData.ToolTipText != null && ControlItemData.ToolTipText.Length > 0)
                {
                    ControlItemData.ToolTip.ToolTipText = ControlItemData.ToolTipText;
                    ControlItemData.ToolTip.ShowToolTip = true;
                    return this;
                }
            }
            return null;
        }

        /// <summary>
        /// An inactive row uses its parent's back color, or White when it has no parent.
        /// </summary>
        protected override Color GetBackColorInActiveItem()
        {
            if (this.Parent == null)
                return Color.White;
            else
                return this.Parent.BackColor;
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            // The hint is set before base.OnPaint. Derived controls call base.OnPaint first, so
            // their text is drawn with this hint as well.
            e.Graphics.TextRenderingHint = Fonts.TextRenderingHint;
            base.OnPaint(e);
        }
        


        /// <summary>
        /// Activation gives the row focus and repaints it at once.
        /// </summary>
        protected override void ProtectedActivateItem()
        {
            this.Focus();
            Refresh();
        }

        // Lose focus
        private void UserControlPropertyBase_Leave(object sender, EventArgs e)
        {
            // The row repaints when it loses focus.
            Refresh();
        }
        /// <summary>
        /// Besides the scaling settings, this wires the Leave handler that repaints the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UserControlPropertyBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UserControlPropertyBase";
            this.Leave += new System.EventHandler(this.UserControlPropertyBase_Leave);
            this.ResumeLayout(false);

        }
    } // UserControlPropertyBase
} // cadUIDotNet.Property
