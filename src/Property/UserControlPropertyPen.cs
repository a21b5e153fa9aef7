using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static utilUIDotNet.utilUI;

namespace cadUIDotNet.Property
{
    /// <summary>
    /// User control for a pen property: shows the pen's colour, or the empty text when the pen has
    /// none. A click hands the choice of another pen to the host through ValueChanged.
    /// </summary>
    [ToolboxItem(false)]
    public class UserControlPropertyPen : UserControlPropertyBase
    {
        private const int ConstSpaceX = 2;

        // Constructor
        public UserControlPropertyPen()
            : base()
        {
            this.Click += new EventHandler(this.UserControlPropertyPen_Click);
            this.DoubleClick += new EventHandler(this.UserControlPropertyPen_Click);
            this.KeyDown += new KeyEventHandler(this.UserControlPropertyPen_KeyDown);
        }

        //*********** Painting **************
        // ************************************
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.ItemData != null && this.ItemData is UserControlPropertyPenData)
            {
                UserControlPropertyPenData penData = (UserControlPropertyPenData)this.ItemData;
                Rectangle rect = new Rectangle(ConstSpaceX, ConstSpaceX, ClientSize.Width - 2 * ConstSpaceX - 1, ClientSize.Height - 2 * ConstSpaceX - 1);
                Color color = penData.Color;
                if (color.IsEmpty)
                {
                    SetFontBrush(penData.FontColor);
                    e.Graphics.DrawString(penData.EmptyText, penData.Font, FontBrush, rect, Fonts.Formats.NoWrapNoLimitAndLineCentered);
                }
                else
                {
                    using (SolidBrush brush = new SolidBrush(color))
                        e.Graphics.FillRectangle(brush, rect);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, rect);
                }
            }
        }

        /// <summary>
        /// A locked item does nothing; otherwise the host may set another Pen, which is shown.
        /// </summary>
        private void PressedPen()
        {
            UserControlPropertyPenData penData = this.ItemData as UserControlPropertyPenData;
            if (penData != null && !penData.Locked)
            {
                penData.NotifyValueChanged();
                Invalidate();
            }
        }

        private void UserControlPropertyPen_Click(object sender, EventArgs e)
        {
            this.PressedPen();
        }

        private void UserControlPropertyPen_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                this.PressedPen();
        }
    } // UserControlPropertyPen
} // cadUIDotNet.Property
