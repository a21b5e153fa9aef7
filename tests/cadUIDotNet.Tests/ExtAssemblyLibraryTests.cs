using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using cadUIDotNet.Manager;
using cadUIDotNet.Manager.Assembly;
using utilUIDotNet.Config;
using utilUIDotNet.Controls;
using utilUIDotNet.UserControls;
using utilUIDotNet.UserControls.Basic;
using Xunit;
using Data = cadUIDotNet.Manager.Assembly.ControlAssemblyListViewItemData;
using BibItem = cadUIDotNet.Manager.UserControlElementTreeMgrBibItem;

namespace cadUIDotNet.Tests
{
	public class ExtAssemblyLibraryTests : IDisposable
	{
		/// <summary>
		/// A fixed load time keeps the expected texts independent of the clock.
		/// </summary>
		private static readonly DateTime Loaded = new DateTime(2024, 1, 1, 10, 0, 0);
		/// <summary>
		/// xUnit makes a new instance per test, so every test gets its own folder.
		/// </summary>
		private readonly string folder = Path.Combine(Path.GetTempPath(), "cadUIDotNet.Tests.ExtAssembly." + Guid.NewGuid().ToString("N"));

		public ExtAssemblyLibraryTests()
		{
			Directory.CreateDirectory(folder);
			// All three show boxes start on, whatever an earlier run stored, so every row is
			// visible at first.
			using (var config = new UtConfig("FormMgrExtAssembly"))
			{
				config.ChgBool("showok", true);
				config.ChgBool("shownewer", true);
				config.ChgBool("showfailed", true);
			}
		}

		public void Dispose()
		{
			// The timer was made on the UI thread, so it is disposed there too.
			Ui.Run(() => answering?.Dispose());
			Directory.Delete(folder, true);
			// This chosen file lies outside folder, so deleting the folder does not remove it.
			File.Delete(Beside(".wall.asm"));
		}

		/// <summary>A file of this test in the folder where tests choose files.</summary>
		private string Beside(string suffix) => Path.Combine(Ui.FileFolder, Path.GetFileName(folder) + suffix);

		/// <summary>Makes the file (and its folders) under the test folder; returns its path.</summary>
		private string MakeFile(string name)
		{
			string path = Path.Combine(folder, name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, "");
			return path;
		}

		/// <summary>A path as the CAD program hands it, with backslashes.</summary>
		private static string ProgramPath(string path)
		{
			return path.Replace('/', '\\');
		}

		/// <summary>A row as the CAD program makes it: loaded (at the fixed time) when the file exists.</summary>
		private Data Row(string name, int state, bool loaded)
		{
			string path = Path.Combine(folder, name);
			bool exists = File.Exists(path);
			// Only an existing file gives a valid change time. A missing one leaves the default
			// time and LastModTimeValid false.
			return new Data { Name = Path.GetFileNameWithoutExtension(name), Path = ProgramPath(path), State = state, Loaded = loaded, LastLoadTime = Loaded, LastModTime = exists ? File.GetLastWriteTime(path) : default(DateTime), LastModTimeValid = exists };
		}

		private static T Get<T>(object owner, string name)
		{
			// GetField does not return private fields declared in a base class, so each base type
			// is asked in turn.
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (field != null)
					return (T)field.GetValue(owner);
			}
			throw new MissingFieldException(owner.GetType().Name, name);
		}

		private static FormMgrExtAssembly Open(params Data[] rows)
		{
			var form = new FormMgrExtAssembly();
			form.ListViewItems = rows.ToList();
			form.Show();
			Ui.Pump();
			return form;
		}

		private static ControlAssemblyListView List(FormMgrExtAssembly form)
		{
			return Get<ControlAssemblyListView>(form, "controlListView");
		}

		private static void Select(FormMgrExtAssembly form, params int[] rows)
		{
			ControlAssemblyListView list = List(form);
			for (int i = 0; i < list.Items.Count; i++)
				list.Items[i].Selected = rows.Contains(i);
			Ui.Pump();
		}

		private static void Click(FormMgrExtAssembly form, string button)
		{
			Get<Button>(form, button).PerformClick();
			Ui.Pump();
		}

		/// <summary>
		/// Static: only one answering timer runs at a time, and each WhenShown replaces the
		/// previous one.
		/// </summary>
		private static Timer answering;

		/// <summary>
		/// Answers the windows the code opens next (choosers, message boxes), each in turn, as the user would.
		/// A window still open a while later is closed, so that a test fails instead of waiting for a person.
		/// </summary>
		private static void WhenShown(params Action<Form>[] answers)
		{
			var queue = new Queue<Action<Form>>(answers);
			// Windows open before the call, such as the form under test, are never answered.
			var known = new List<Form>(Application.OpenForms.Cast<Form>());
			var answered = new List<Form>();
			int wait = 0;
			answering?.Dispose();
			answering = new Timer { Interval = 50 };
			answering.Tick += (sender, e) =>
			{
				Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !known.Contains(f));
				if (shown != null && queue.Count > 0)
				{
					known.Add(shown);
					answered.Add(shown);
					queue.Dequeue()(shown);
					wait = 0;
				}
				else if (++wait > 40)
					foreach (Form open in answered.Concat(new[] { shown }).Where(f => f != null && f.Visible).ToList())
						open.Close();
			};
			answering.Start();
		}

		private static void Press(Form dialog, string button)
		{
			dialog.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
		}

		/// <summary>Types the path into the file chooser's name box and opens it.</summary>
		private static Action<Form> ChooseFile(string path)
		{
			return dialog =>
			{
				dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
				Press(dialog, "Open");
			};
		}

		[Fact]
		public void RowsShowNameStateTimesAndPathColouredByStateAndTheBoxesHideAndShowThem()
		{
			Ui.Run(() =>
			{
				MakeFile("ok.asm");
				MakeFile("changed.asm");
				FormMgrExtAssembly form = Open(Row("ok.asm", Data.OK, true), Row("changed.asm", Data.CHANGED, true), Row("failed.asm", Data.FAILED, false));
				ControlAssemblyListView list = List(form);
				ListViewItem changed = list.Items[1];
				Data data = (Data)changed.Tag;
				// Columns: name, state text, load time, change time, path.
				Assert.Equal(new[] { "changed", "Changed", Loaded.ToString(), data.LastModTime.ToString(), data.Path }, changed.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
				Assert.Equal(utilUIDotNet.utilUI.Colors.DefaultTextColor, list.Items[0].ForeColor);
				Assert.Equal(utilUIDotNet.utilUI.Colors.WarningTextColor, changed.ForeColor);
				Assert.Equal(utilUIDotNet.utilUI.Colors.InvalidTextColor, list.Items[2].ForeColor);
				Assert.True(list.Items[2].Font.Strikeout);
				// A row that is not loaded shows no load time.
				Assert.Equal("", list.Items[2].SubItems[2].Text);

				Get<CheckBox>(form, "checkBoxShowOk").Checked = false;
				Assert.Equal(new[] { "changed", "failed" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
				Get<CheckBox>(form, "checkBoxShowFailed").Checked = false;
				Get<CheckBox>(form, "checkBoxShowNewer").Checked = false;
				Assert.Empty(list.Items);
				Get<CheckBox>(form, "checkBoxShowFailed").Checked = true;
				Get<CheckBox>(form, "checkBoxShowOk").Checked = true;
				Assert.Equal(new[] { "ok", "failed" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
				form.Close();
				form.Dispose();
			});
		}

		[Fact]
		public void TheActionButtonsSetTheChosenRowsActionAndOkReturnsThem()
		{
			Ui.Run(() =>
			{
				MakeFile("a.asm");
				MakeFile("b.asm");
				List<Data> rows = new List<Data> { Row("a.asm", Data.OK, true), Row("b.asm", Data.OK, true), Row("c.asm", Data.FAILED, false) };
				FormMgrExtAssembly form = Open(rows.ToArray());
				ControlAssemblyListView list = List(form);
				Select(form, 0, 1);
				Click(form, "controlButtonReload");
				Select(form, 1);
				Click(form, "controlButtonReintegrate");
				Select(form, 2);
				Click(form, "controlButtonReload");
				// The failed, unloaded row cannot be reloaded, so it keeps no action.
				Assert.Equal(new[] { list.ImgIndexReload, list.ImgIndexReintegrate, list.ImgIndexNothing }, list.Items.Cast<ListViewItem>().Select(i => i.ImageIndex));
				Select(form, 0);
				Click(form, "controlButtonNoAction");
				Click(form, "okButton");
				Assert.Equal(DialogResult.OK, form.DialogResult);
				Assert.Equal(new[] { Data.NOTHING, Data.REINTEGRATE, Data.NOTHING }, form.ListViewItems.Select(r => r.Action));
				form.Dispose();
			});
		}

		[Theory]
		[InlineData("", false, false, false, false)]
		[InlineData("OK+", true, true, true, true)]
		[InlineData("CHANGED-", true, true, true, true)]
		[InlineData("OK+ FAILED+", false, true, true, true)]
		[InlineData("FAILED+ FAILED-", false, false, true, true)]
		public void TheActionButtonsFollowTheSelectedRows(string selected, bool reload, bool reintegrate, bool changePath, bool noAction)
		{
			Ui.Run(() =>
			{
				var rows = selected.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
					.Select((r, i) => Row("r" + i + ".asm", (int)typeof(Data).GetField(r.TrimEnd('+', '-')).GetValue(null), r.EndsWith("+"))).ToList();
				rows.Add(Row("other.asm", Data.OK, true));
				FormMgrExtAssembly form = Open(rows.ToArray());
				Select(form, Enumerable.Range(0, rows.Count - 1).ToArray());
				Assert.Equal(new[] { reload, reintegrate, changePath, noAction },
					new[] { "controlButtonReload", "controlButtonReintegrate", "controlButtonChangePath", "controlButtonNoAction" }.Select(b => Get<Button>(form, b).Enabled));
				form.Close();
				form.Dispose();
			});
		}

		[Fact]
		public void ChangePathOfOneRowTakesTheChosenFileAndAMissingOneShowsTheError()
		{
			Ui.Run(() =>
			{
				// The chosen files lie in the temp folder itself: the file chooser remembers the last folder for the next
				// program that opens one, so it must be a folder that stays.
				string moved = Beside(".wall.asm");
				File.WriteAllText(moved, "");
				Directory.CreateDirectory(Path.Combine(folder, "old"));
				FormMgrExtAssembly form = Open(Row("old/wall.asm", Data.FAILED, false));
				ControlAssemblyListView list = List(form);
				Select(form, 0);
				WhenShown(ChooseFile(moved));
				Click(form, "controlButtonChangePath");
				Data data = form.ListViewItems[0];
				Assert.Equal(ProgramPath(moved), data.Path);
				Assert.Equal(File.GetLastWriteTime(moved), data.LastModTime);
				// A row given a new path is marked CHANGED.
				Assert.Equal(Data.CHANGED, data.State);
				Assert.Equal(new[] { "Changed", data.LastModTime.ToString(), data.Path }, new[] { 1, 3, 4 }.Select(i => list.Items[0].SubItems[i].Text));

				string caption = null;
				// A missing file shows a box captioned "ERROR" and leaves the path as it was.
				WhenShown(ChooseFile(Beside(".missing.asm")), box =>
				{
					caption = box.Text;
					Press(box, "OK");
				});
				list.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => (string)i.Tag == "ChangePath").PerformClick();
				Ui.Pump();
				Assert.Equal("ERROR", caption);
				Assert.Equal(ProgramPath(moved), data.Path);
				form.Close();
				form.Dispose();
			});
		}

		[Theory]
		[InlineData("old/a/wall1.asm", "old/a/wall2.asm", "new/", "new/wall1.asm", "new/wall2.asm")]
		[InlineData("old/a/x.asm", "old/b/y.asm", "new/", "new/a/x.asm", "new/b/y.asm")]
		[InlineData("old/a/x.asm", "old/ab/x.asm", "new/", "new/a/x.asm", "new/ab/x.asm")]
		public void SeveralRowsAreMovedFromTheirCommonFolderToTheChosenOne(string first, string second, string chosen, string firstMoved, string secondMoved)
		{
			// The environment is process-wide, so HD_Z is put back even if the test fails.
			string hdz = Environment.GetEnvironmentVariable("HD_Z");
			try
			{
				Ui.Run(() =>
				{
					MakeFile(firstMoved);
					MakeFile(secondMoved);
					// The common folder is gone, so the chooser opens at HD_Z, which the user takes.
					Environment.SetEnvironmentVariable("HD_Z", Path.Combine(folder, chosen));
					FormMgrExtAssembly form = Open(Row(first, Data.FAILED, true), Row(second, Data.FAILED, true));
					Select(form, 0, 1);
					WhenShown(dialog => Press(dialog, "OK"));
					Click(form, "controlButtonChangePath");
					Assert.Equal(new[] { ProgramPath(Path.Combine(folder, firstMoved)), ProgramPath(Path.Combine(folder, secondMoved)) }, form.ListViewItems.Select(r => r.Path));
					Assert.All(form.ListViewItems, r => Assert.Equal(Data.CHANGED, r.State));
					form.Close();
					form.Dispose();
				});
			}
			finally
			{
				Environment.SetEnvironmentVariable("HD_Z", hdz);
			}
		}

		[Theory]
		[InlineData("x.asm", "y\\y.asm", "x.asm", "y\\y.asm")]
		[InlineData("a\\a\\x.asm", "a\\b\\y.asm", "a\\x.asm", "b\\y.asm")]
		public void RowsOfRelativeNamesAreMovedFromTheirCommonFolderOrFromNoneIntoTheChosenOne(string first, string second, string firstMoved, string secondMoved)
		{
			string hdz = Environment.GetEnvironmentVariable("HD_Z");
			try
			{
				Ui.Run(() =>
				{
					// The common folder of relative names is not found, so the chooser opens at HD_Z, which the user takes.
					Environment.SetEnvironmentVariable("HD_Z", Directory.CreateDirectory(Path.Combine(folder, "new")).FullName);
					// The program's paths use backslashes, with one after the folder.
					string chosen = ProgramPath(Path.Combine(folder, "new")) + "\\";
					FormMgrExtAssembly form = Open(new Data { Name = "a", Path = first }, new Data { Name = "b", Path = second });
					Select(form, 0, 1);
					WhenShown(dialog => Press(dialog, "OK"));
					Click(form, "controlButtonChangePath");
					Assert.Equal(new[] { chosen + firstMoved, chosen + secondMoved }, form.ListViewItems.Select(r => r.Path));
					form.Close();
					form.Dispose();
				});
			}
			finally
			{
				Environment.SetEnvironmentVariable("HD_Z", hdz);
			}
		}

		[Theory]
		[InlineData(true, true, true, Data.OK, Data.CHANGED, "WarningTextColor", false)]
		[InlineData(true, false, true, Data.FAILED, Data.OK, "DefaultTextColor", false)]
		[InlineData(true, false, false, Data.FAILED, Data.OK, "GrayText", false)]
		[InlineData(false, true, true, Data.FAILED, Data.FAILED, "InvalidTextColor", false)]
		[InlineData(false, true, false, Data.FAILED, Data.FAILED, "InvalidTextColor", true)]
		public void UpdatingARowSetsItsStateColourAndFont(bool modTimeValid, bool loadedBeforeChange, bool loaded, int before, int after, string colour, bool struckOut)
		{
			Ui.Run(() =>
			{
				FormMgrExtAssembly form = Open();
				var data = new Data { Name = "r", Path = "p", State = before, Loaded = loaded, LastLoadTime = Loaded, LastModTime = loadedBeforeChange ? Loaded.AddDays(1) : Loaded, LastModTimeValid = modTimeValid };
				var item = new ListViewItem(new[] { "r", "", "", "", "" });
				// UpdateItemValues is private, so it is called by reflection.
				typeof(FormMgrExtAssembly).GetMethod("UpdateItemValues", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { item, data });
				// GrayText is not one of the Colors properties and comes from SystemColors.
				Color expected = colour == "GrayText" ? SystemColors.GrayText : (Color)typeof(utilUIDotNet.utilUI.Colors).GetProperty(colour).GetValue(null);
				Assert.Equal(after, data.State);
				Assert.Equal(expected, item.ForeColor);
				Assert.Equal(expected, item.SubItems[4].ForeColor);
				Assert.Equal(struckOut, item.Font.Strikeout);
				Assert.Equal(data.AssemblyState, item.SubItems[1].Text);
				form.Close();
				form.Dispose();
			});
		}

		/// <summary>The library panel in an element tree, with the CAD program's part: it refreshes the panel when a value changed, keeps the path nodes, finds files that exist valid and answers tooltips.</summary>
		private class Library
		{
			public Form Form;
			public UserControlElementTreeMgrBibItemData Data;
			public BibItem Panel;
			public readonly List<string> Changes = new List<string>();
			public readonly List<ElementCallbackArgs> Calls = new List<ElementCallbackArgs>();

			public IEnumerable<string> Files => Get<ControlFileListView>(Panel, "controlFileListView").Items.Cast<ListViewItem>().Select(i => (string)i.Tag);
			public UserControlFolderView FolderView => Get<UserControlFolderView>(Panel, "userControlFolderView");
			public TreeView Tree => FolderView.Controls.OfType<TreeView>().Single();

			/// <summary>The node of the folder under the root of that path, read as the user opens it.</summary>
			public TreeNode Node(string root, params string[] names)
			{
				TreeNode node = Tree.Nodes.Cast<TreeNode>().Single(n => (string)n.Tag == root);
				foreach (string name in names)
				{
					node.Expand();
					node = node.Nodes.Cast<TreeNode>().Single(n => n.Text == name);
				}
				return node;
			}
		}

		private Library OpenLibrary(string root, params string[] recent)
		{
			var library = new Library { Data = new UserControlElementTreeMgrBibItemData() };
			UserControlElementTreeMgrBibItemData data = library.Data;
			// Turned off while filling, so the setup raises no value-changed event.
			data.DisableValueChangedEvent = true;
			data.RootPath = root;
			data.ShowFilesFromRootPath = true;
			data.FileFilter = "*.dwg";
			data.AddPathNode(root);
			foreach (string file in recent)
				data.AddLRUFile(file);
			data.DisableValueChangedEvent = false;
			data.ValueChanged += changed =>
			{
				library.Changes.Add(changed.RootPath + " " + changed.ShowFilesFromRootPath);
				changed.Update();
			};
			var tree = new UserControlElementTree { Dock = DockStyle.Fill };
			tree.ElementCallback += (sender, a) =>
			{
				library.Calls.Add((ElementCallbackArgs)a);
				// Each handler answers like the CAD program: a file is valid only if it exists, a
				// tooltip gets "tip " and the file name, and path nodes are added or removed in
				// the data.
				if (a is BibItem.ValidateFileEventArgs validate)
					validate.IsValid = File.Exists(validate.FileName);
				else if (a is BibItem.FileToolTipEventArgs tip)
					tip.Text = "tip " + Path.GetFileName(tip.Text);
				else if (a is BibItem.AddPathNodeEventArgs add)
					data.AddPathNode(add.Path);
				else if (a is BibItem.RemovePathNodeEventArgs remove)
					data.PathNodes.Remove(remove.Path);
				a.Handled = true;
			};
			library.Form = new Form { ClientSize = new Size(320, 520) };
			library.Form.Controls.Add(tree);
			tree.Items.Add(data);
			library.Form.Show();
			Ui.Pump();
			library.Panel = tree.Controls.OfType<BibItem>().Single();
			return library;
		}

		private static void Invoke(Control control, string method, EventArgs args)
		{
			// The On... methods are protected and found by their exact argument type.
			control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
			Ui.Pump();
		}

		[Fact]
		public void TheLibraryShowsTheChosenFolderOrTheRecentFilesAndSendsTheSelectedFile()
		{
			Ui.Run(() =>
			{
				string root = Path.Combine(folder, "lib");
				string door = MakeFile("lib/door.dwg"), window = MakeFile("lib/window.dwg"), chair = MakeFile("lib/sub1/chair.dwg"), table = MakeFile("lib/sub2/table.dwg");
				MakeFile("lib/notes.txt");
				// The recent list holds one missing file. It is expected to drop out, because
				// validation answers false for it.
				Library library = OpenLibrary(root, table, Path.Combine(folder, "gone.dwg"));
				// Only .dwg files lying directly in the root are listed; files in subfolders and
				// notes.txt are not.
				Assert.Equal(new[] { door, window }, library.Files);

				library.Tree.SelectedNode = library.Node(root, "sub1");
				Ui.Pump();
				Assert.Equal(new[] { chair }, library.Files);
				Assert.Equal(Path.Combine(root, "sub1") + " True", library.Changes.Last());

				Get<CheckBox>(library.Panel, "LRU").Checked = true;
				Ui.Pump();
				// Recent mode keeps RootPath and only turns ShowFilesFromRootPath off.
				Assert.Equal(Path.Combine(root, "sub1") + " False", library.Changes.Last());
				Assert.Equal(new[] { table }, library.Files);
				Assert.False(library.FolderView.Enabled);

				Get<CheckBox>(library.Panel, "LRU").Checked = false;
				Ui.Pump();
				Assert.Equal(new[] { chair }, library.Files);
				Assert.True(library.FolderView.Enabled);

				ListView list = Get<ControlFileListView>(library.Panel, "controlFileListView");
				Assert.Equal("tip chair.dwg", list.Items[0].ToolTipText);
				Rectangle bounds = list.Items[0].Bounds;
				// Presses in the middle of the first item so the hit test finds it.
				Invoke(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0));
				Assert.Equal(chair, library.Calls.OfType<BibItem.FileListSelectionChangedEventArgs>().Single().FileName);
				library.Form.Close();
			});
		}

		[Fact]
		public void ExpandingOrCollapsingAFolderGivesTheTreeTheHeightItAsksForAtMostThePanel()
		{
			Ui.Run(() =>
			{
				string root = Path.Combine(folder, "lib");
				Directory.CreateDirectory(root);
				Library library = OpenLibrary(root);
				var asked = new List<int>();
				library.FolderView.OnSizeChangedOnClick += (sender, e) => asked.Add(e.ChangedSize.Height);
				SplitContainer split = Get<SplitContainer>(library.Panel, "splitContainer");
				// More subfolders than the panel has room for.
				int folders = split.ClientRectangle.Height / library.Tree.ItemHeight + 1;
				for (int i = 0; i < folders; i++)
					Directory.CreateDirectory(Path.Combine(root, "sub" + i));
				// The first presses after the form is shown: one that opens nothing asks for nothing, one that
				// collapses the drive root to its row asks for the two roots' rows.
				Invoke(library.Tree, "OnKeyUp", new KeyEventArgs(Keys.ShiftKey));
				Assert.Empty(asked);
				library.Tree.SelectedNode = library.Tree.Nodes[0];
				Invoke(library.Tree, "OnKeyDown", new KeyEventArgs(Keys.Left));
				Invoke(library.Tree, "OnKeyUp", new KeyEventArgs(Keys.Left));
				// The two roots' rows plus the tree's border (Height minus ClientSize.Height).
				Assert.Equal(2 * library.Tree.ItemHeight + library.Tree.Height - library.Tree.ClientSize.Height, asked.Single());
				library.Tree.SelectedNode = library.Tree.Nodes.Cast<TreeNode>().Single(n => (string)n.Tag == root);
				foreach (Keys key in new[] { Keys.Right, Keys.Left, Keys.Right })
				{
					Invoke(library.Tree, "OnKeyDown", new KeyEventArgs(key));
					Invoke(library.Tree, "OnKeyUp", new KeyEventArgs(key));
					if (key == Keys.Right)
						Assert.Equal(split.Panel1MinSize, split.SplitterDistance);
					else
						Assert.Equal(asked.Last(), split.Panel2.Height);
				}
				// The collapsed height is smaller than the expanded one by exactly one row per
				// subfolder.
				Assert.Equal(folders * library.Tree.ItemHeight, asked[1] - asked[2]);
				library.Form.Close();
			});
		}

		[Fact]
		public void AddingOrRemovingAPathNodeAndTheScalingBoxReachTheHost()
		{
			Ui.Run(() =>
			{
				string root = Path.Combine(folder, "lib");
				string sub = Path.GetDirectoryName(MakeFile("lib/sub/chair.dwg"));
				Library library = OpenLibrary(root);
				ContextMenuStrip menu = Get<ContextMenuStrip>(library.FolderView, "menu");

				Invoke(library.Tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(library.Node(root, "sub"), MouseButtons.Right, 1, 5, 5));
				// Item 0 of the folder menu adds a path node and item 1 removes it.
				menu.Items[0].PerformClick();
				menu.Close();
				Assert.Equal(sub, library.Calls.OfType<BibItem.AddPathNodeEventArgs>().Single().Path);
				Assert.Equal(new[] { root, sub }, library.Data.PathNodes);

				Invoke(library.Tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(library.Node(sub), MouseButtons.Right, 1, 5, 5));
				menu.Items[1].PerformClick();
				menu.Close();
				Assert.Equal(sub, library.Calls.OfType<BibItem.RemovePathNodeEventArgs>().Single().Path);
				Assert.Equal(new[] { root }, library.Data.PathNodes);
				Assert.DoesNotContain(library.Tree.Nodes.Cast<TreeNode>(), n => (string)n.Tag == sub);

				Get<CheckBox>(library.Panel, "AbsScale").Checked = false;
				Assert.True(library.Calls.OfType<BibItem.LoadMethodChangedEventArgs>().Single().isAbsolute);
				library.Form.Close();
			});
		}
	}
}
