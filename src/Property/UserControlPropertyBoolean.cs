/*
 * Paints a boolean property item as a check box at the left of the control and flips the item's
 * value on click. Painting and clicking both read the current ItemData and act only when it is
 * boolean data, so the control does nothing while another item or no item is bound.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace cadUIDotNet.Property
{
    /// <summary>
    /// User control for a boolean property: a switch that a click toggles.
    /// </summary>
    [ToolboxItem(false)]
    public class UserControlPropertyBoolean : UserControlPropertyBase
    {
        private const int ConstSpaceX = 2;

        // Constructor
        public UserControlPropertyBoolean()
            : base()
        {
            this.Click += new EventHandler(this.UserControlPropertyBoolean_Click);
            this.DoubleClick += new EventHandler(this.UserControlPropertyBoolean_Click);
        }

        //*********** Painting **************
        // ************************************
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.ItemData != null && this.ItemData is UserControlPropertyBooleanData)
            {
                UserControlPropertyBooleanData booleanData = (UserControlPropertyBooleanData)this.ItemData;
                // The box is 13 pixels scaled by DPI and centred vertically: with a client height
                // of 24 and a size of 13, its top is at (24 - 13) / 2 = 5.
                int size = utilUIDotNet.utilUI.DpiScale.ScaledValue(13);
                ButtonState state = booleanData.Value ? ButtonState.Checked : ButtonState.Normal;
                // Inactive is added to the checked or normal state, so a locked box is greyed but
                // still shows its value.
                if (booleanData.Locked)
                    state |= ButtonState.Inactive;
                ControlPaint.DrawCheckBox(e.Graphics, ConstSpaceX, (ClientSize.Height - size) / 2, size, size, state);
            }
        }

        /// <summary>
        /// A click (and the second click of a double click) toggles the value; a locked switch stays.
        /// </summary>
        private void UserControlPropertyBoolean_Click(object sender, EventArgs e)
        {
            if (this.ItemData != null && this.ItemData is UserControlPropertyBooleanData)
            {
                UserControlPropertyBooleanData booleanData = (UserControlPropertyBooleanData)this.ItemData;
                if (!booleanData.Locked)
                {
                    booleanData.Value = !booleanData.Value;
                    Invalidate();
                    booleanData.NotifyValueChanged();
                }
            }
        }
    } // UserControlPropertyBoolean
} // cadUIDotNet.Property
