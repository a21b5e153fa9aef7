using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using cadUIDotNet.Manager;
using cadUIDotNet.Manager.Assembly;

namespace Host
{
	/// <summary>
	/// extassembly &lt;path&gt;...: the external references dialog with one row per path (OK when the file exists,
	/// FAILED when not; load and modification times from the file), shown modally. After OK each row's path,
	/// state and action are printed.
	/// </summary>
	public static class ExtAssemblyPart
	{
		public static Form Create(string[] args)
		{
			var rows = new List<ControlAssemblyListViewItemData>();
			foreach (string arg in args)
			{
				// The CAD program hands its paths with backslashes, and the dialog cuts them there.
				string path = Path.GetFullPath(arg).Replace('/', '\\');
				bool exists = File.Exists(path);
				var data = new ControlAssemblyListViewItemData { Name = Path.GetFileNameWithoutExtension(arg), Path = path, Loaded = exists, LastModTimeValid = exists };
				data.State = exists ? ControlAssemblyListViewItemData.OK : ControlAssemblyListViewItemData.FAILED;
				if (exists)
					data.LastLoadTime = data.LastModTime = File.GetLastWriteTime(path);
				rows.Add(data);
			}
			var actions = new Dictionary<int, string>
			{
				{ ControlAssemblyListViewItemData.NOTHING, "NOTHING" },
				{ ControlAssemblyListViewItemData.RELOAD, "RELOAD" },
				{ ControlAssemblyListViewItemData.REINTEGRATE, "REINTEGRATE" },
			};
			using (var form = new FormMgrExtAssembly())
			{
				form.ListViewItems = rows;
				if (form.ShowDialog() == DialogResult.OK)
					foreach (ControlAssemblyListViewItemData data in form.ListViewItems)
						Console.WriteLine("Row Path=" + data.Path + " State=" + data.AssemblyState + " Action=" + actions[data.Action]);
			}
			Console.Out.Flush();
			return null;
		}
	}
}
