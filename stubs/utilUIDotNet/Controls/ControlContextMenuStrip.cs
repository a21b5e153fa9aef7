// Stand-in for the maker's context menu (the library can't be had): only the members cadUIDotNet uses.
// When it opens, entries whose text is a translation token ("GROUP#id#text") show the token's text.
using System.ComponentModel;
using System.Windows.Forms;
using CutilDotNet.Translation;

namespace utilUIDotNet.Controls
{
	public class ControlContextMenuStrip : ContextMenuStrip
	{
		public ControlContextMenuStrip()
		{
		}

		public ControlContextMenuStrip(IContainer container)
			: base(container)
		{
		}

		protected override void OnOpening(CancelEventArgs e)
		{
			Translate(Items);
			base.OnOpening(e);
		}

		private static void Translate(ToolStripItemCollection items)
		{
			foreach (ToolStripItem item in items)
			{
				item.Text = TrtMsg.Get(item.Text);
				if (item is ToolStripDropDownItem dropDownItem)
					Translate(dropDownItem.DropDownItems);
			}
		}
	}
}
