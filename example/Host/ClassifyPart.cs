using System.Windows.Forms;
using cadUIDotNet.Manager;
using utilUIDotNet.UserControls;

namespace Host
{
	/// <summary>
	/// classify &lt;entry&gt;...: the classification manager with one row per entry; a / in an entry nests it under the
	/// part before it (Wand/Aussenwand is the row Aussenwand under the row Wand).
	/// </summary>
	public static class ClassifyPart
	{
		public static Form Create(string[] args)
		{
			var form = new FormMgrClassify();
			foreach (string entry in args)
			{
				UserControlElementTreeItemDataCollection items = form.Tree.Items;
				foreach (string part in entry.Split('/'))
				{
					UserControlElementTreeItemData row = null;
					foreach (UserControlElementTreeItemData item in items)
						if (item.GetTextItem(0).Text == part)
							row = item;
					if (row == null)
					{
						row = new UserControlElementTreeMgrDefaultItemData { TextCount = 1 };
						row.GetTextItem(0).Text = part;
						items.Add(row);
					}
					items = row.Items;
				}
			}
			Program.SubscribeAll(form);
			return form;
		}
	}
}
