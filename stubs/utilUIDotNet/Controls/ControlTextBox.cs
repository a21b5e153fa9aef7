// Stand-in for the maker's text box (the library can't be had): only the members cadUIDotNet uses.
// A plain text box with a tooltip; the text box here already selects its text when it gets the focus.
using System.Windows.Forms;

namespace utilUIDotNet.Controls.Basic
{
	public class ControlTextBox : TextBox
	{
		private readonly ToolTip toolTip = new ToolTip();
		private string tooltipText = "";

		public bool EditableOnFocus { get; set; }

		public string TooltipText
		{
			get { return tooltipText; }
			set { tooltipText = value ?? ""; toolTip.SetToolTip(this, tooltipText); }
		}

		/// <summary>Marks the box as a search field (the text filters what it belongs to).</summary>
		public bool SearchField { get; set; }
	}
}
