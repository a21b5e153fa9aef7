// Stand-in for the maker's child-window form (the library can't be had): only the members cadUIDotNet uses.
// Translation tokens ("GROUP#id#text") in its and its controls' texts show as their text once it loads.
using System;
using System.Windows.Forms;
using CutilDotNet.Translation;

namespace utilUIDotNet.Forms
{
	public class FormChild : Form
	{
		protected override void OnLoad(EventArgs e)
		{
			TrtMsg.Translate(this);
			base.OnLoad(e);
		}
	}
}
