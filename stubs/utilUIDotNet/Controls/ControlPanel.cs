// Stand-in for the maker's panel control (the library can't be had): only the members cadUIDotNet uses.
// It draws its border line(s) in BorderColor.
using System.Drawing;
using System.Windows.Forms;

namespace utilUIDotNet.Controls
{
	public class ControlPanel : Panel
	{
		private BorderStyle borderStyle;
		private Color borderColor;

		public new BorderStyle BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; Invalidate(); }
		}

		public Color BorderColor
		{
			get { return borderColor; }
			set { borderColor = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (borderStyle == BorderStyle.None || borderColor.IsEmpty || borderColor.A == 0)
				return;
			Rectangle r = ClientRectangle;
			using (var pen = new Pen(borderColor))
			{
				if (borderStyle == BorderStyle.Bottom)
					e.Graphics.DrawLine(pen, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
				else if (borderStyle == BorderStyle.Top)
					e.Graphics.DrawLine(pen, r.Left, r.Top, r.Right, r.Top);
				else
					e.Graphics.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
			}
		}
	}
}
