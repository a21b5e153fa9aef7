// Stand-in for the maker's dialog form (the library can't be had): only the members cadUIDotNet uses.
// Translation tokens ("GROUP#id#text") in its and its controls' texts show as their text once it loads.
// With HideOnClose, closing it hides it instead of disposing it, so it can be shown again.
using System;
using System.Windows.Forms;
using CutilDotNet.Translation;

namespace utilUIDotNet.Forms
{
	public class FormDialog : Form
	{
		public bool HideOnClose { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			TrtMsg.Translate(this);
			base.OnLoad(e);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (HideOnClose && !Modal && !e.Cancel && e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}

		/// <summary>Where the dialog takes its place and size from; the stand-in keeps it only.</summary>
		public ConfigState FormState { get; set; }
	}
}
