using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static utilUIDotNet.utilUI;

namespace cadUIDotNet.Property
{
    /// <summary>
    /// Control for a property with an editable value: it shows ValueAsString and the unit, edits the
    /// text in a text box while the item is active and writes it back through ValueAsString.
    /// </summary>
    [ToolboxItem(false)]
    public class UserControlPropertyValueBase : UserControlPropertyBase
    {
        private const int ConstSpaceX = 2;
        private bool editing;
        private TextBox textBoxValue;

        // Constructor
        public UserControlPropertyValueBase()
            : base()
        {
            this.editing = false;
            this.textBoxValue = new TextBox();
            this.textBoxValue.BorderStyle = BorderStyle.None;
            this.textBoxValue.Visible = false;
            this.textBoxValue.KeyDown += new KeyEventHandler(this.TextBoxValue_KeyDown);
            this.textBoxValue.Leave += new EventHandler(this.TextBoxValue_Leave);
            this.Controls.Add(this.textBoxValue);
            this.Click += new EventHandler(this.UserControlPropertyValueBase_Click);
        }

        /// <summary>
        /// True while the value is edited in the text box.
        /// </summary>
        public bool Editing
        {
            get { return editing; }
        }

        /// <summary>
        /// The area of the value: the control less its unit, kept within MinValueWidth and
        /// MaxValueWidth (0 means no bound).
        /// </summary>
        private Rectangle GetValueRectangle(UserControlPropertyValueBaseData valueData)
        {
            int unitWidth = string.IsNullOrEmpty(valueData.Unit) ? 0 : TextRenderer.MeasureText(valueData.Unit, valueData.Font).Width + ConstSpaceX;
            int width = ClientSize.Width - unitWidth - ConstSpaceX;
            if (valueData.MaxValueWidth > 0 && width > valueData.MaxValueWidth)
                width = valueData.MaxValueWidth;
            if (valueData.MinValueWidth > 0 && width < valueData.MinValueWidth)
                width = valueData.MinValueWidth;
            return new Rectangle(ConstSpaceX, 0, Math.Max(1, width), ClientSize.Height);
        }

        //*********** Painting **************
        // ************************************
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.ItemData != null && this.ItemData is UserControlPropertyValueBaseData)
            {
                UserControlPropertyValueBaseData valueData = (UserControlPropertyValueBaseData)this.ItemData;
                Rectangle rect = GetValueRectangle(valueData);
                // A value that was not taken is shown in the colour of invalid text.
                if (!editing)
                {
                    SetFontBrush(valueData.Valid ? valueData.FontColor : Colors.InvalidTextColor);
                    e.Graphics.DrawString(valueData.ValueAsString, valueData.Font, FontBrush, rect, Fonts.Formats.NoWrapNoLimitAndLineCentered);
                }
                SetFontBrush(valueData.FontColor);
                Rectangle unitRect = new Rectangle(rect.Right + ConstSpaceX, 0, Math.Max(1, ClientSize.Width - rect.Right - ConstSpaceX), ClientSize.Height);
                e.Graphics.DrawString(valueData.Unit, valueData.Font, FontBrush, unitRect, Fonts.Formats.NoWrapNoLimitAndLineCentered);
            }
        }

        //****** Editing ***********
        // ************************
        private void BeginEdit()
        {
            if (!editing && this.ItemData != null && this.ItemData is UserControlPropertyValueBaseData)
            {
                UserControlPropertyValueBaseData valueData = (UserControlPropertyValueBaseData)this.ItemData;
                Rectangle rect = GetValueRectangle(valueData);
                editing = true;
                this.textBoxValue.Font = valueData.Font;
                this.textBoxValue.Bounds = new Rectangle(rect.X, (ClientSize.Height - this.textBoxValue.Height) / 2, rect.Width, this.textBoxValue.Height);
                this.textBoxValue.Text = valueData.ValueAsString;
                this.textBoxValue.Visible = true;
                this.textBoxValue.Focus();
                this.textBoxValue.SelectAll();
                Invalidate();
            }
        }

        /// <summary>
        /// Writes the edited text back through ValueAsString; ValueChanged is raised when the shown
        /// value changed.
        /// </summary>
        public void EndEdit()
        {
            if (editing)
            {
                // Cleared first: hiding the focused text box ends the edit again through Leave.
                editing = false;
                this.textBoxValue.Visible = false;
                if (this.ItemData != null && this.ItemData is UserControlPropertyValueBaseData)
                {
                    UserControlPropertyValueBaseData valueData = (UserControlPropertyValueBaseData)this.ItemData;
                    string oldValue = valueData.ValueAsString;
                    valueData.ValueAsString = this.textBoxValue.Text;
                    if (valueData.ValueAsString != oldValue)
                        valueData.NotifyValueChanged();
                }
                Invalidate();
            }
        }

        protected override void ProtectedActivateItem()
        {
            // A click has begun editing already; taking the focus back would end it.
            if (!editing)
            {
                base.ProtectedActivateItem();
                BeginEdit();
            }
        }

        // A click begins editing, also on the item that is active already
        private void UserControlPropertyValueBase_Click(object sender, EventArgs e)
        {
            BeginEdit();
        }

        private void TextBoxValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                EndEdit();
            }
        }

        private void TextBoxValue_Leave(object sender, EventArgs e)
        {
            EndEdit();
        }
    } // UserControlPropertyValueBase
} // cadUIDotNet.Property
