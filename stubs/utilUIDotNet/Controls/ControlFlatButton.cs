// Stand-in for the maker's flat button (the library can't be had): only the members cadUIDotNet uses.
// It paints its image and text flat, with the checked state as a darker background, and raises Click.
using System.Drawing;
using System.Windows.Forms;

namespace utilUIDotNet.Controls
{
	public class ControlFlatButton : Control
	{
		/// <summary>Callers spell the unchecked state several ways; all spellings are one value.</summary>
		public enum CheckedStates { NotChecked = 0, isUnchecked = 0, Off = 0, Checked = 1, isChecked = 1, On = 1 }

		private CheckedStates checkedState;
		private Image image;
		private bool hover;
		private readonly ToolTip toolTip = new ToolTip();
		private string tooltipText = "";

		public ControlFlatButton()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
		}

		public CheckedStates CheckedState
		{
			get { return checkedState; }
			set { checkedState = value; Invalidate(); }
		}

		public Image Image
		{
			get { return image; }
			set { image = value; Invalidate(); }
		}

		public int HorizontalOffset { get; set; }

		public HorizontalAlignment TextAlign { get; set; } = HorizontalAlignment.Center;

		public Color TransparentColor { get; set; }

		public string TooltipText
		{
			get { return tooltipText; }
			set { tooltipText = value ?? ""; toolTip.SetToolTip(this, tooltipText); }
		}

		protected override void OnMouseEnter(System.EventArgs e) { hover = true; Invalidate(); base.OnMouseEnter(e); }
		protected override void OnMouseLeave(System.EventArgs e) { hover = false; Invalidate(); base.OnMouseLeave(e); }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle r = ClientRectangle;
			if (checkedState == CheckedStates.Checked || (hover && Enabled))
				using (var b = new SolidBrush(Color.FromArgb(checkedState == CheckedStates.Checked ? 90 : 50, Color.Gray)))
					e.Graphics.FillRectangle(b, r);
			int textLeft = r.Left + HorizontalOffset;
			if (image != null)
			{
				bool imageOnly = string.IsNullOrEmpty(Text);
				int x = imageOnly ? r.Left + (r.Width - image.Width) / 2 : textLeft + 2;
				e.Graphics.DrawImage(image, x, r.Top + (r.Height - image.Height) / 2, image.Width, image.Height);
				textLeft = x + image.Width + 2;
			}
			if (!string.IsNullOrEmpty(Text))
			{
				var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis |
					(TextAlign == HorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter : TextAlign == HorizontalAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.Left);
				var textRect = new Rectangle(textLeft, r.Top, r.Right - textLeft, r.Height);
				TextRenderer.DrawText(e.Graphics, Text, Font, textRect, Enabled ? ForeColor : SystemColors.GrayText, flags);
			}
		}

		public enum Styles { Normal }

		public Styles Style { get; set; }

		/// <summary>The height of a line of text in the button's font.</summary>
		public int TextHeight => Font.Height;

		protected override void OnTextChanged(System.EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}
	}
}
