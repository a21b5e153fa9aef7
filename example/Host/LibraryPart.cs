using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using cadUIDotNet.Manager;
using CutilDotNet.Util;
using utilUIDotNet.UserControls;
using BibItem = cadUIDotNet.Manager.UserControlElementTreeMgrBibItem;

namespace Host
{
	/// <summary>
	/// library &lt;folder&gt; [filter=PATTERNS] [&lt;recent file&gt;...]: the library panel in an element tree in a plain
	/// window, showing the folder's files (the folder is its path node). Prints ValueChanged and every callback
	/// (the callback's class, then its own values), keeps the panel's path nodes and refreshes the panel when a
	/// value changed, as the CAD program does.
	/// </summary>
	public static class LibraryPart
	{
		public static Form Create(string[] args)
		{
			var options = Program.Options(args);
			string folder = Path.GetFullPath(options.Get("0", "."));
			var data = new UserControlElementTreeMgrBibItemData();
			data.DisableValueChangedEvent = true;
			data.RootPath = folder;
			data.ShowFilesFromRootPath = true;
			data.FileFilter = options.Get("filter", "");
			data.AddPathNode(folder);
			for (int i = 1; i < args.Length; i++)
				if (options.ContainsKey(i.ToString()))
					data.AddLRUFile(Path.GetFullPath(args[i]));
			data.DisableValueChangedEvent = false;
			data.ValueChanged += changed =>
			{
				Console.WriteLine("ValueChanged RootPath=" + changed.RootPath + " ShowFilesFromRootPath=" + changed.ShowFilesFromRootPath);
				Console.Out.Flush();
				changed.Update();
			};

			var tree = new UserControlElementTree { Name = "Library", Dock = DockStyle.Fill };
			// The panel is the tree's only row, not indented, so it fits the tree without scrolling.
			tree.DefineLevelShifting(1, 0);
			tree.ElementCallback += (sender, a) =>
			{
				Print(a);
				Answer(data, a);
			};
			var form = new Form { Text = "library", ClientSize = new Size(320, 520) };
			form.Controls.Add(tree);
			// The panel takes the element's size when it is added.
			tree.Items.Add(data);
			return form;
		}

		private static void Print(DotNetCallbackArgs args)
		{
			string line = args.GetType().Name;
			foreach (DotNetCallbackArgsParam p in args.Params)
				line += " " + p;
			foreach (PropertyInfo property in args.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				line += " " + property.Name + "=" + property.GetValue(args);
			Console.WriteLine(line);
			Console.Out.Flush();
		}

		/// <summary>What the CAD program answers: a tooltip with the file's date, files that exist are valid, path nodes are kept.</summary>
		private static void Answer(UserControlElementTreeMgrBibItemData data, DotNetCallbackArgs args)
		{
			if (args is BibItem.FileToolTipEventArgs tip)
				tip.Text = Path.GetFileName(tip.Text) + "\n" + File.GetLastWriteTime(tip.Text);
			else if (args is BibItem.ValidateFileEventArgs validate)
				validate.IsValid = File.Exists(validate.FileName);
			else if (args is BibItem.AddPathNodeEventArgs add && !data.PathNodes.Contains(add.Path))
				data.AddPathNode(add.Path);
			else if (args is BibItem.RemovePathNodeEventArgs remove)
				data.PathNodes.Remove(remove.Path);
			args.Handled = true;
		}
	}
}
