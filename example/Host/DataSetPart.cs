using System;
using System.Linq;
using System.Windows.Forms;
using cadUIDotNet.Property;

namespace Host
{
	/// <summary>
	/// dataset &lt;name&gt;...: the data-set chooser over a tree of the names; a / in a name nests it under the part before
	/// it (Wand/Innenwand is the data set Innenwand under Wand). When it closes, the chosen data sets are printed.
	/// </summary>
	public static class DataSetPart
	{
		public static Form Create(string[] args)
		{
			var tree = new PropertyDataSetTree();
			foreach (string entry in args)
			{
				PropertyDataSetNodeCollection items = tree.Items;
				foreach (string part in entry.Split('/'))
				{
					PropertyDataSetNode node = items.FirstOrDefault(n => n.Name == part);
					if (node == null)
					{
						node = new PropertyDataSetNode { Name = part };
						items.Add(node);
					}
					items = node.Items;
				}
			}
			var form = new FormSelectDataSet();
			form.LoadData(tree);
			form.FormClosed += (sender, e) =>
			{
				Console.WriteLine("SelectedNodes Count=" + form.SelectedNodes.Count + " Names=" + string.Join(",", form.SelectedNodes.Select(n => n.Name)));
				Console.Out.Flush();
			};
			return form;
		}
	}
}
