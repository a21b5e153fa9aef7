// Stand-in for the maker's list box (the library can't be had): only the members cadUIDotNet uses.
// A list view with one column as wide as the list; an item whose check box is disabled keeps its check state.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace utilUIDotNet.Controls.Basic
{
	public class ControlListBox : ControlListView
	{
		private readonly HashSet<ListViewItem> fixedChecks = new HashSet<ListViewItem>();

		public ControlListBox(IContainer container) : base(container)
		{
			Columns.Add("", ClientSize.Width);
		}

		public ScrollBars ScrollBarStyle { get; set; }

		public void DisableItemsCheckBox(ListViewItem item)
		{
			fixedChecks.Add(item);
		}

		protected override void OnItemCheck(ItemCheckEventArgs e)
		{
			if (fixedChecks.Contains(Items[e.Index]))
				e.NewValue = e.CurrentValue;
			base.OnItemCheck(e);
		}

		protected override void OnClientSizeChanged(System.EventArgs e)
		{
			base.OnClientSizeChanged(e);
			if (Columns.Count > 0)
				Columns[0].Width = ClientSize.Width;
		}
	}
}
