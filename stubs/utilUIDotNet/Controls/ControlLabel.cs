// Stand-in for the maker's label (the library can't be had): only the members cadUIDotNet uses.
using System.Windows.Forms;

namespace utilUIDotNet.Controls
{
	public enum ControlLabelStyle { Normal, Default = Normal }

	public class ControlLabel : Label
	{
		private readonly ToolTip toolTip = new ToolTip();
		private string tooltipText = "";

		public ControlLabelStyle Style { get; set; }

		/// <summary>Without word wrap a long text ends in an ellipsis.</summary>
		public bool WordWrap
		{
			get { return !AutoEllipsis; }
			set { AutoEllipsis = !value; }
		}

		public string TooltipText
		{
			get { return tooltipText; }
			set { tooltipText = value ?? ""; toolTip.SetToolTip(this, tooltipText); }
		}
	}
}
