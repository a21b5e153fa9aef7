// Stand-in for the maker's button (the library can't be had): only the members cadUIDotNet uses.
// Its label is its text (a translation token shows as its text); the tooltip shows on hover.
using System.Windows.Forms;

namespace utilUIDotNet.Controls
{
	public enum ButtonStyles { Normal, ToolButton, OK, Flat, FlatStandard, NoneStandard, ButtonWithImage }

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

		/// <summary>Asked first on a click: false stops the click there (no Click event, no dialog result).</summary>
		public delegate bool OnClickEventHandler();

		public event OnClickEventHandler OnButtonClick;

		protected override void OnClick(System.EventArgs e)
		{
			if (OnButtonClick != null && !OnButtonClick())
				return;
			base.OnClick(e);
		}

		/// <summary>A translation token ("GROUP#id#text") shows as its text.</summary>
		public override string Text
		{
			get { return base.Text; }
			set { base.Text = CutilDotNet.Translation.TrtMsg.Get(value); }
		}
	}
}
