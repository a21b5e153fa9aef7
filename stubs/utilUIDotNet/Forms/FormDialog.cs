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

		/// <summary>How the dialog treats its stored settings; the dialog itself reads it in LoadUIConfig and SaveUIConfig.</summary>
		public ConfigState FormState { get; set; }

		public FormDialog()
		{
			Load += (sender, e) => LoadUIConfig();
			FormClosed += (sender, e) => SaveUIConfig();
		}

		/// <summary>Reads the dialog's stored settings when it loads.</summary>
		protected virtual void LoadUIConfig()
		{
		}

		/// <summary>Stores the dialog's settings when it closes.</summary>
		protected virtual void SaveUIConfig()
		{
		}
	}
}
