/*
 * Tests the welcome screen's pages through the callbacks and files the host would see. Open sets
 * edition, module and install path, lets a test adjust the form, subscribes to every event of the
 * callback type through reflection, then initializes, sizes and shows it; each callback is
 * recorded as its name and argument text. Helpers find controls by type or name, bring a list's
 * tab page forward and double-click an item, create temporary folders of files, and put an opener
 * script first on PATH that logs what it is handed, which Opened polls. Each test asserts page
 * titles, listed items, recorded callbacks, visibility and opened paths, then deletes its registry
 * key and folder in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using cadUIDotNet.Settings;
using CutilDotNet.Util;
using Microsoft.Win32;
using utilUIDotNet.Controls;
using utilUIDotNet.Controls.Basic;
using Xunit;

namespace cadUIDotNet.Tests
{
	public class WelcomeScreenTests
	{
		/// <summary>Opens the screen as the host does; every callback is recorded as "name param=value ..." and the open calls are marked handled.</summary>
		private static FormWelcomeScreen Open(string edition, string module, List<string> calls, Action<FormWelcomeScreen> setup = null)
		{
			var form = new FormWelcomeScreen();
			form.SetBranche(edition, module);
			form.InstallPathU = System.IO.Path.GetTempPath();
			setup?.Invoke(form);
			// Every public event of the callback handler type is subscribed, so any callback the
			// screen makes shows up in calls.
			foreach (EventInfo ev in typeof(FormWelcomeScreen).GetEvents().Where(e => e.EventHandlerType == typeof(DotNetCallbackEventHandler)))
			{
				string name = ev.Name;
				ev.AddEventHandler(form, new DotNetCallbackEventHandler((s, a) =>
				{
					// Trim drops the trailing space when the argument text is empty, so a plain
					// callback records as its bare name.
					calls.Add((name + " " + a).Trim());
					// Only the SetOpen calls are marked handled; the screen is then seen to hide
					// after opening a file or project.
					a.Handled = name.StartsWith("SetOpen");
				}));
			}
			form.Init();
			form.AdjustSize();
			form.Show();
			Ui.Pump();
			return form;
		}

		private static string[] PageTitles(Form form)
		{
			// The screen must have exactly one tab control; its page titles are returned in tab
			// order.
			TabControl tabs = Find<TabControl>(form).Single();
			return tabs.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray();
		}

		private static ControlListView ListOf<T>(Form form) where T : Control
		{
			// Finds the single page of type T and then the single list view inside it.
			return Find<ControlListView>(Find<T>(form).Single()).Single();
		}

		private static ListViewItem Item(ControlListView list, string text)
		{
			return list.Items.Cast<ListViewItem>().Single(i => i.Text == text);
		}

		private static string[] Texts(ListView list)
		{
			return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
		}

		private static T Named<T>(Control root, string name) where T : Control
		{
			return Find<T>(root).Single(c => c.Name == name);
		}

		/// <summary>Raises a mouse event of the control as a user's click or double-click would.</summary>
		private static void Raise(Control control, string method)
		{
			// EventArgs.Empty fits both OnClick and OnDoubleClick, the two methods the tests
			// raise.
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
			Ui.Pump();
		}

		private static void DoubleClick(ControlListView list, string text)
		{
			// Walks up to the tab page holding the list and selects it, so the double-click
			// happens on the page that is shown.
			Control page = list;
			while (!(page is TabPage))
				page = page.Parent;
			((TabControl)page.Parent).SelectedTab = (TabPage)page;
			Ui.Pump();
			// Clearing first leaves the named item as the only selection the double-click acts on.
			list.SelectedItems.Clear();
			Item(list, text).Selected = true;
			Raise(list, "OnDoubleClick");
		}

		/// <summary>A new folder under the temp folder with the given files (relative paths, '/' separated).</summary>
		private static string NewFolder(params string[] files)
		{
			// A unique folder under temp; each file's text is its own relative path.
			string root = Path.Combine(Path.GetTempPath(), "welcome-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(root);
			foreach (string file in files)
			{
				string path = Path.Combine(root, file);
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllText(path, file);
			}
			return root;
		}

		/// <summary>
		/// Read once when the class loads, so each FakeOpener call puts its folder before the
		/// original PATH instead of stacking folders.
		/// </summary>
		private static readonly string SystemPath = Environment.GetEnvironmentVariable("PATH");

		/// <summary>The desktop's opener is replaced by a script in the folder that writes down what it is handed, in the returned file.</summary>
		private static string FakeOpener(string dir)
		{
			string opener = Path.Combine(dir, "xdg-open");
			// The script appends its first argument as one line to "opened" in the same folder.
			File.WriteAllText(opener, "#!/bin/sh\nprintf '%s\\n' \"$1\" >> '" + dir + "/opened'\n");
			Process.Start("chmod", "+x " + opener).WaitForExit();
			// The folder comes first on PATH, so the screen runs this script rather than the
			// system opener.
			Environment.SetEnvironmentVariable("PATH", dir + Path.PathSeparator + SystemPath);
			return Path.Combine(dir, "opened");
		}

		/// <summary>What was handed to the opener, waiting for the expected count.</summary>
		private static string[] Opened(string log, int count)
		{
			// Checks up to 100 times, 50 ms apart, and stops once count lines are logged; lines
			// are sorted because the openers may finish in any order.
			string[] lines = new string[0];
			for (int i = 0; i < 100 && lines.Length < count; i++)
			{
				Thread.Sleep(50);
				if (File.Exists(log))
					lines = File.ReadAllLines(log);
			}
			return lines.OrderBy(l => l).ToArray();
		}

		internal static IEnumerable<T> Find<T>(Control root) where T : Control
		{
			// Depth first, nested controls included; root itself is never returned.
			foreach (Control c in root.Controls)
			{
				if (c is T t)
					yield return t;
				foreach (T inner in Find<T>(c))
					yield return inner;
			}
		}

		/// <summary>
		/// Each edition shows its own pages in this order; the title must start with the welcome
		/// text and have no '#' left in it, and closing only hides the screen and asks the host to
		/// dispose it afterwards.
		/// </summary>
		[Theory]
		[InlineData("ar", "pro", new[] { "Zuletzt geöffnete Dateien", "Projektvorlagen", "Kurseinheiten", "Internetupdate" })]
		[InlineData("geo", "pro", new[] { "Zuletzt geöffnete Dateien", "Dokumentation" })]
		[InlineData("viewerar", "style", new[] { "Zuletzt geöffnete Dateien", "Kurseinheiten", "Internetupdate" })]
		public void OpensWithTheEditionsPagesAndClosingHidesIt(string edition, string module, string[] pages)
		{
			Ui.Run(() =>
			{
				var calls = new List<string>();
				FormWelcomeScreen form = Open(edition, module, calls);
				Assert.StartsWith("Willkommen bei ", form.Text);
				Assert.DoesNotContain("#", form.Text);
				Assert.Equal(pages, PageTitles(form));
				form.Close();
				Ui.Pump();
				Assert.False(form.Visible);
				Assert.Equal(new[] { "DisposeAfterHide" }, calls);
				form.DisposeWelcomeScreen();
			});
		}

		[Fact]
		public void RecentFilesListTheExistingFilesOpenOnDoubleClickAndAreCleanedUp()
		{
			// Three recent entries are stored, but Weg.d does not exist, so only the other two
			// files must be listed.
			string dir = NewFolder("Haus.d", "Plan.dxf");
			string versionKey = "Software\\EVNEDEX\\ELITECAD\\test" + Guid.NewGuid().ToString("N");
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(versionKey + "\\ar"))
			{
				key.SetValue("RecentArg1", Path.Combine(dir, "Haus.d"));
				key.SetValue("RecentArg2", Path.Combine(dir, "Weg.d"));
				key.SetValue("RecentArg3", Path.Combine(dir, "Plan.dxf"));
			}
			try
			{
				Ui.Run(() =>
				{
					var calls = new List<string>();
					// EliteVersion is the last segment of the unique key, so the screen reads the
					// recent list stored under it.
					FormWelcomeScreen form = Open("ar", "pro", calls, f => f.EliteVersion = versionKey.Substring(versionKey.LastIndexOf('\\') + 1));
					var page = Find<UserControlWelcomePageRecentlyUsedFiles>(form).Single();
					ControlListView list = ListOf<UserControlWelcomePageRecentlyUsedFiles>(form);
					Assert.Equal(View.Tile, list.View);
					Assert.Equal(new[] { "Haus.d", "Plan.dxf" }, Texts(list).OrderBy(t => t));
					// The detail button switches the list from tiles to details with the same
					// items.
					Raise(Named<ControlFlatButton>(page, "controlFlatButtonDetail"), "OnClick");
					Assert.Equal(View.Details, list.View);
					Assert.Equal(new[] { "Haus.d", "Plan.dxf" }, Texts(list).OrderBy(t => t));

					DoubleClick(list, "Haus.d");
					Assert.Equal(new[] { "SetOpenFile FileName=" + Path.Combine(dir, "Haus.d") }, calls);
					Assert.False(form.Visible);

					// Clearing calls the host and empties the list; the registry check below
					// proves the stored entries are gone too.
					Raise(Named<ControlFlatButton>(page, "controlFlatButtonSpecial"), "OnClick");
					Assert.Equal("ClearRecentlyUsedFiles", calls.Last());
					Assert.Empty(list.Items);
					form.DisposeWelcomeScreen();
				});
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(versionKey + "\\ar"))
					Assert.Empty(key.GetValueNames());
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(versionKey);
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void TemplatesListTheDrawingsOpenOnDoubleClickAndOtherwiseShowTheReadme()
		{
			// The template list must show only the two drawings: the one starting with "~$" and
			// the text file are left out.
			string dir = NewFolder("templates/Haus.d", "templates/Buero.d", "templates/~$Haus.d", "templates/Liste.txt", "1400/doc/de/ar/Projektvorlagen.pdf");
			string log = FakeOpener(dir);
			try
			{
				Ui.Run(() =>
				{
					var calls = new List<string>();
					FormWelcomeScreen form = Open("ar", "pro", calls, f => { f.InstallPathU = dir; f.TemplatePath = Path.Combine(dir, "templates"); });
					ControlListView list = ListOf<UserControlWelcomePageTemplate>(form);
					Assert.Equal(new[] { "Buero.d", "Haus.d" }, Texts(list).OrderBy(t => t));
					DoubleClick(list, "Haus.d");
					Assert.Equal(new[] { "SetOpenTemplate Template=" + Path.Combine(dir, "templates", "Haus.d") }, calls);

					// With every drawing deleted, showing the screen again lists only the
					// "Projektvorlagen" entry, which opens the PDF through the opener and makes no
					// further host call.
					foreach (string file in Directory.GetFiles(Path.Combine(dir, "templates"), "*.d"))
						File.Delete(file);
					form.Show();
					Ui.Pump();
					Assert.Equal(new[] { "Projektvorlagen" }, Texts(list));
					DoubleClick(list, "Projektvorlagen");
					Assert.Equal(new[] { Path.Combine(dir, "1400/doc/de/ar/Projektvorlagen.pdf") }, Opened(log, 1));
					Assert.Single(calls);
					form.DisposeWelcomeScreen();
				});
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void CoursesListTheTrainingPdfsWithTheirCompanionsAndOpenThem()
		{
			string training = "1400/doc/de/training/ar/";
			// Only PDFs are listed, including one in a subfolder of the training folder; Intro
			// gets a text file for its tooltip and a PNG for its icon.
			string dir = NewFolder(training + "Intro.pdf", training + "de_at/Waende.pdf", training + "Notizen.doc");
			File.WriteAllText(Path.Combine(dir, training + "Intro.txt"), "Erste Schritte\nim Programm");
			using (var png = new Bitmap(8, 8))
				png.Save(Path.Combine(dir, training + "Intro.png"), ImageFormat.Png);
			string log = FakeOpener(dir);
			try
			{
				Ui.Run(() =>
				{
					var calls = new List<string>();
					FormWelcomeScreen form = Open("ar", "pro", calls, f => f.InstallPathU = dir);
					ControlListView list = ListOf<UserControlWelcomePageCourses>(form);
					// Asserted in list order, without sorting: the subfolder's PDF comes first.
					Assert.Equal(new[] { "Waende.pdf", "Intro.pdf" }, Texts(list));
					// Each line of the text file comes back followed by a newline.
					Assert.Equal("Erste Schritte\nim Programm\n", Item(list, "Intro.pdf").ToolTipText);
					// Intro uses its own image; Waende has no PNG and keeps the plain PDF image.
					Assert.NotEqual(form.ImagePdf, Item(list, "Intro.pdf").ImageIndex);
					Assert.Equal(form.ImagePdf, Item(list, "Waende.pdf").ImageIndex);

					DoubleClick(list, "Intro.pdf");
					// Opening a course goes to the opener only; the host is not called.
					Assert.Equal(new[] { Path.Combine(dir, training + "Intro.pdf") }, Opened(log, 1));
					Assert.Empty(calls);
					form.DisposeWelcomeScreen();
				});
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		/// <summary>
		/// For "ar", help is left to the host via SetOpenHelp; for "geo", help opens the local help
		/// file. Both editions open the hotline address and the innovations PDF through the opener.
		/// </summary>
		[Theory]
		[InlineData("ar", "SetOpenHelp", null, "http://localhost:8770/hotline")]
		[InlineData("geo", null, "1400/geo/doc/help/index.htm", "http://localhost:8770/hotline/geo")]
		public void HelpHotlineAndInnovationsOpenWhatTheyName(string edition, string helpCall, string helpFile, string hotline)
		{
			string innovations = "1400/doc/de/ar/Neuerungen_ar14.pdf";
			string dir = NewFolder(innovations, "1400/geo/doc/help/index.htm");
			string log = FakeOpener(dir);
			try
			{
				Ui.Run(() =>
				{
					var calls = new List<string>();
					FormWelcomeScreen form = Open(edition, "pro", calls, f => f.InstallPathU = dir);
					foreach (string button in new[] { "controlFlatButtonHelp", "controlFlatButtonHotline", "controlFlatButtonInnovations" })
						Raise(Named<ControlFlatButton>(form, button), "OnClick");

					var expected = new List<string> { hotline, Path.Combine(dir, innovations) };
					if (helpFile != null)
						expected.Add(Path.Combine(dir, helpFile));
					Assert.Equal(expected.OrderBy(l => l), Opened(log, expected.Count));
					Assert.Equal(helpCall == null ? new string[0] : new[] { helpCall }, calls);
					form.DisposeWelcomeScreen();
				});
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void ProjectsComeFromTheProjectFolderAndOpeningOneANewOneOrTheSamplesCallsTheHost()
		{
			// Only folders with a conf subfolder are projects, so Archiv is skipped; P0 at the top
			// level shows up under the empty group name.
			string dir = NewFolder("G1/P1/conf/x", "G1/P2/conf/x", "G1/Archiv/x", "G2/P3/conf/x", "P0/conf/x");
			try
			{
				Ui.Run(() =>
				{
					var calls = new List<string>();
					FormWelcomeScreen form = Open("ar", "pro", calls, f => f.Project.Set(dir, "G1", "P1", true));
					ComboBox groups = Named<ComboBox>(form, "controlComboBoxProjectGroup");
					ComboBox projects = Named<ComboBox>(form, "controlComboBoxProject");
					Assert.Equal(new[] { "", "G1", "G2" }, groups.Items.Cast<string>().OrderBy(s => s));
					Assert.Equal("G1", groups.SelectedItem);
					Assert.Equal(new[] { "P1", "P2" }, projects.Items.Cast<string>().OrderBy(s => s));
					Assert.Equal("P1", projects.SelectedItem);

					// Changing the group only refills the project list; the host is called only
					// when a project is chosen.
					groups.SelectedItem = "G2";
					Assert.Equal(new[] { "P3" }, projects.Items.Cast<string>());
					Assert.Empty(calls);
					projects.SelectedItem = "P3";
					// The chosen project is passed as group and project joined by a backslash, and
					// the screen hides.
					Assert.Equal(new[] { "SetOpenProject ProjectName=G2\\P3 NewProject=False" }, calls);
					Assert.False(form.Visible);

					Raise(Named<ControlFlatButton>(form, "controlFlatButtonProjectNew"), "OnClick");
					Raise(Named<ControlFlatButton>(form, "controlFlatButtonSampleFiles"), "OnClick");
					// The new-project button sends an empty name with NewProject true, and the
					// samples button its own callback.
					Assert.Equal(new[] { "SetOpenProject ProjectName= NewProject=True", "OpenSampleFiles" }, calls.Skip(1));
					form.DisposeWelcomeScreen();
				});
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void AProjectIsOpenedWhenNoneWasCurrent()
		{
			string dir = NewFolder("G1/P1/conf/x", "G1/P2/conf/x");
			try
			{
				Ui.Run(() =>
				{
					var calls = new List<string>();
					// With no current project, choosing one in the list must still open it.
					FormWelcomeScreen form = Open("ar", "pro", calls, f => f.Project.Set(dir, "G1", null, true));
					Named<ComboBox>(form, "controlComboBoxProject").SelectedItem = "P2";
					Assert.Equal(new[] { "SetOpenProject ProjectName=G1\\P2 NewProject=False" }, calls);
					form.DisposeWelcomeScreen();
				});
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}
	}
}
