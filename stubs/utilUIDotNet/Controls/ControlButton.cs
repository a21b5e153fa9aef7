// Stand-in for the maker's button (the library can't be had): only the members cadUIDotNet uses.
// Its label is its text; the tooltip shows on hover.
using System.Windows.Forms;

namespace utilUIDotNet.Controls
{
	public enum ButtonStyles { Normal, ToolButton, ButtonWithImage }

	public class ControlButton : Button
	{
		private readonly ToolTip toolTip = new ToolTip();
		private string tooltipText = "";

		public ButtonStyles ButtonStyle { get; set; }

		public string Label
		{
			get { return Text; }
			set { Text = value; }
		}

		public string TooltipText
		{
			get { return tooltipText; }
			set { tooltipText = value ?? ""; toolTip.SetToolTip(this, tooltipText); }
		}
	}
}
