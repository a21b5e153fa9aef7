/*
 * Provides a button row that paints its data's ValueAsString centred, over a gradient highlight
 * while entered. A click, a double click or the Return key presses it. A press raises the data's
 * ValueChanged unless the item is locked. UserControlPropertyButtonData holds the caption and
 * creates this control.
 */
using CutilDotNet.Helper;
using System;
using System.Drawing;
using System.Windows.Forms;
using utilUIDotNet.UserControls;
using static utilUIDotNet.utilUI;

namespace cadUIDotNet.Property
{
    public partial class UserControlPropertyButton : UserControlPropertyBase
    {
        private const int ConstSpaceX = 2;
        /// <summary>
        /// Set by Enter and MouseEnter and cleared by Leave and MouseLeave; only the mouse handlers
        /// repaint right away.
        /// </summary>
        private bool entered;
        // Constructors
        public UserControlPropertyButton()
            : base()
        {
            this.InitializeComponent();
            entered = false;
        }
        private void UpdateControl(UserControlPropertyValueBaseData itemData, UserControlElementItem.UpdateControlArgs args)
        {
        }

        // Overwitten methods from UserControlElementItem
        protected override void UpdateControl(UserControlElementItem.UpdateControlArgs args)
        {
            base.UpdateControl(args);
            if (args.ItemData != null && args.ItemData is UserControlPropertyValueBaseData)
                this.UpdateControl((UserControlPropertyValueBaseData)args.ItemData, args);
        }

        //*********** Painting **************
        // ************************************
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.ItemData != null && this.ItemData is UserControlPropertyButtonData)
            {
                UserControlPropertyButtonData buttonData = (UserControlPropertyButtonData)this.ItemData;
                // The rectangle is inset by one pixel on each side, for example 100x20 becomes
                // (1,1,98,18).
                Rectangle rect = new Rectangle(1, 1, ClientRectangle.Width - 2, ClientRectangle.Height - 2);
                // The highlight is drawn before the text, so the caption lies on top of it.
                if (entered)
                    DrawGradientBrush(e.Graphics, e.ClipRectangle, Colors.Highlight.OnOver, 40);
                // The brush must be set before FontBrush is read. Its color follows FontColor,
                // which changes with Locked.
                SetFontBrush(buttonData.FontColor);
                e.Graphics.DrawString(buttonData.ValueAsString, buttonData.Font, FontBrush, rect, Fonts.Formats.NoWrapNoLimitAndLineCentered);
            }
        }

        //****** Events ***********
        // ************************
        protected override void OnMouseHover(EventArgs e)
        {
            PropertyContainerEventArgs hoverArgs = new PropertyContainerEventArgs(this);
            base.OnMouseHover(hoverArgs);
        }
        private void UserControlPropertyButton_Enter(object sender, EventArgs e)
        {
            this.entered = true;
        }

        private void UserControlPropertyButton_MouseEnter(object sender, EventArgs e)
        {
            this.entered = true;
            this.Refresh();
        }

        private void UserControlPropertyButton_Leave(object sender, EventArgs e)
        {
            this.entered = false;
        }

        private void UserControlPropertyButton_MouseLeave(object sender, EventArgs e)
        {
            this.entered = false;
            this.Refresh();
        }

        /// <summary>
        /// Does nothing for locked data or data of another type. Otherwise it signals the press
        /// through ValueChanged without changing Value.
        /// </summary>
        private void PressedButton()
        {
            if (this.ItemData != null)
            {
                UserControlPropertyButtonData data = this.ItemData as UserControlPropertyButtonData;
                if (data != null && !data.Locked)
                {
                    data.NotifyValueChanged();
                }
            }
        }
 

        private void UserControlPropertyButton_Click(object sender, EventArgs e)
        {
            this.PressedButton();
        }

        /// <summary>
        /// A double click counts as a press as well.
        /// </summary>
        private void UserControlPropertyButton_DoubleClick(object sender, EventArgs e)
        {
            this.PressedButton();
        }

        private void UserControlPropertyButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return presses the button; other keys are ignored here.
            if (e.KeyCode == Keys.Return)
                this.PressedButton();
        }

    } // UserControlPropertyButton
    /// <summary>
    /// Holds the button caption; Value and ValueAsString read and write the same field, which
    /// starts as an empty string.
    /// </summary>
    public class UserControlPropertyButtonData : UserControlPropertyBaseData
    {
        // Own member variables
        private string value;

        // Constructors
        public UserControlPropertyButtonData()
            : base()
        {
            value = "";
        }

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
        /// <summary>
        /// Virtual, so derived data can show text other than the raw value.
        /// </summary>
        public virtual string ValueAsString
        {
            get { return value; }
            set { this.value = value; }
        }

        // Overwitten methods from UserControlElementItemData
        protected override string GetControlType()
        {
            return typeof(UserControlPropertyButton).Name;
        }
        protected override UserControlElementItem GenerateControl()
        {
            return new UserControlPropertyButton();
        }
        protected override void LoadControl()
        {
            base.LoadControl();
        }
    } // UserControlPropertyButtonData
} // cadUIDotNet.Property
