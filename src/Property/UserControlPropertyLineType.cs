using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace cadUIDotNet.Property
{
    /// <summary>
    /// User control for a line type property: shows the host's bitmap of the line type. A click hands
    /// the choice of another line type to the host through ValueChanged.
    /// </summary>
    [ToolboxItem(false)]
    public class UserControlPropertyLineType : UserControlPropertyBase
    {
        private const int ConstSpaceX = 2;

        // Constructor
        public UserControlPropertyLineType()
            : base()
        {
            this.Click += new EventHandler(this.UserControlPropertyLineType_Click);
            this.DoubleClick += new EventHandler(this.UserControlPropertyLineType_Click);
            this.KeyDown += new KeyEventHandler(this.UserControlPropertyLineType_KeyDown);
        }

        //*********** Painting **************
        // ************************************
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.ItemData != null && this.ItemData is UserControlPropertyLineTypeData)
            {
                Bitmap bitmap = ((UserControlPropertyLineTypeData)this.ItemData).LineTypeBitmap;
                if (bitmap != null)
                {
                    // Drawn at its own size, centred in the height and cut at the right edge.
                    int width = Math.Min(bitmap.Width, ClientSize.Width - 2 * ConstSpaceX);
                    Rectangle target = new Rectangle(ConstSpaceX, (ClientSize.Height - bitmap.Height) / 2, width, bitmap.Height);
                    e.Graphics.DrawImage(bitmap, target, new Rectangle(0, 0, width, bitmap.Height), GraphicsUnit.Pixel);
                }
            }
        }

        /// <summary>
        /// A locked item does nothing; otherwise the host may set another LineType, which is shown.
        /// </summary>
        private void PressedLineType()
        {
            UserControlPropertyLineTypeData lineTypeData = this.ItemData as UserControlPropertyLineTypeData;
            if (lineTypeData != null && !lineTypeData.Locked)
            {
                lineTypeData.NotifyValueChanged();
                Invalidate();
            }
        }

        private void UserControlPropertyLineType_Click(object sender, EventArgs e)
        {
            this.PressedLineType();
        }

        private void UserControlPropertyLineType_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                this.PressedLineType();
        }
    } // UserControlPropertyLineType
} // cadUIDotNet.Property
