using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using cadUIDotNet.Dialogs.Customize;
using CutilDotNet.Util;
using utilUIDotNet.UserControls;
using Xunit;
using ToolbarPage = cadUIDotNet.Dialogs.Customize.UserControlCustomizePageToolbar;

namespace cadUIDotNet.Tests
{
	public class CustomizeTests
	{
		/// <summary>
		/// The customize dialog as the CAD program builds it: menus Datei (Neu, Öffnen) and Bearbeiten
		/// (Kopieren, Rückgängig, Neu again) with keys, the all-commands menu, and the toolbars Standard,
		/// Zeichnen (tools) and Meine (own). It answers the pages' questions (the key texts only with
		/// answerKeys) and records every call.
		/// </summary>
		private sealed class Dialog : IDisposable
		{
			public readonly FormCustomizeTabControl Form = new FormCustomizeTabControl();
			public readonly UserControlCustomizePageAccelerator Accel = new UserControlCustomizePageAccelerator();
			public readonly ToolbarPage Toolbar = new ToolbarPage();
			public readonly List<string> Calls = new List<string>();
			public readonly List<string> Changed = new List<string>();
			public bool HandleApply = true;
			/// <summary>
			/// A command's keys are joined by ";;". Changed reports them in the same form, e.g.
			/// "Öffnen=Ctrl+O;;Ctrl+K".
			/// </summary>
			private readonly Dictionary<string, string> original = new Dictionary<string, string> { { "Neu", "Ctrl+N" }, { "Öffnen", "Ctrl+O;;F3" }, { "Rückgängig", "Ctrl+Z" } };
			private Dictionary<string, string> keys;
			private readonly string[][] toolbars = { new[] { "Standard", "Neu", "Öffnen" }, new[] { "Zeichnen", "Linie", "Kreis" }, new[] { "Meine", "Kreis", "Neu" } };

			public Dialog(bool answerKeys = true)
			{
				// This is a copy, so Reset (ArgsID 1) can return to the original keys after an
				// import has changed them.
				keys = new Dictionary<string, string>(original);
				Fill();
				// The first two numbers equal the toolbar's index. That is why the recorded calls
				// show matching Id and Palette values.
				Toolbar.AddToolbar(0, 0, "Standard", "", ToolbarPage.ToolbarType.System, true, false);
				Toolbar.AddToolbar(1, 1, "Zeichnen", "", ToolbarPage.ToolbarType.Tool, true, false);
				Toolbar.AddToolbar(2, 2, "Meine", "", ToolbarPage.ToolbarType.User, true, false);
				for (int i = 0; i < toolbars.Length; i++)
					FillToolbar(i);
				Toolbar.UpdateControls();
				Form.FormCustomizeDotNetEvents += (s, a) => Calls.Add("Form " + a);
				if (answerKeys)
					Accel.AccelChangedDotNetEvent += (s, a) => AnswerAccel(a);
				Accel.AccelDataDotNetEvent += (s, a) => AnswerAccel(a);
				Toolbar.ToolbarCustomizeEvent += (s, a) => AnswerToolbar(a);
				// The accelerator page is added first, so it is TabPageVisible 0 and the toolbar
				// page is 1.
				Form.AddPage(Accel, Accel.Text);
				Form.AddPage(Toolbar, "Werkzeugleisten");
				Form.Show();
				// Pumps once so the form is laid out and its controls exist before a test searches
				// them.
				Ui.Pump();
			}

			private void Fill()
			{
				string[][] menus = { new[] { "Datei", "Neu", "Öffnen" }, new[] { "Bearbeiten", "Kopieren", "Rückgängig", "Neu" } };
				string[] all = { "Neu", "Öffnen", "Kopieren", "Rückgängig" };
				foreach (string[] menu in menus)
				{
					// Every menu is added with -1. SelectCategory finds them among the tree's top
					// nodes.
					int parent = Accel.AddMenu(menu[0], -1, true, true);
					foreach (string name in menu.Skip(1))
					{
						// The command number comes from all, so both "Neu" entries share one
						// number. "Alle Befehle" is expected to list it only once.
						int index = Accel.AddCommand(name, "Beschreibung " + name, Symbol(), Array.IndexOf(all, name), parent, 0);
						if (keys.TryGetValue(name, out string list))
							foreach (string key in list.Split(new[] { ";;" }, StringSplitOptions.RemoveEmptyEntries))
								Accel.AddAcceleratorKey(key, index, parent);
					}
				}
				// No commands are added to "Alle Befehle". The tests expect it to list every
				// command anyway, including Ausschneiden and Einfügen, which are never added here.
				Accel.AddMenu("Alle Befehle", -1, true, true);
			}

			private void FillToolbar(int index)
			{
				// The items are removed first, so choosing the same toolbar again does not list
				// its commands twice.
				Toolbar.RemoveToolbarItems(index);
				foreach (string name in toolbars[index].Skip(1))
					Toolbar.AddToolbarItem(index, name, "Beschreibung " + name, IntPtr.Zero);
			}

			private static IntPtr Symbol()
			{
				// GetHbitmap makes a separate GDI bitmap, so the handle outlives the disposed
				// Bitmap.
				using (var bitmap = new Bitmap(16, 16))
					return bitmap.GetHbitmap();
			}

			private void AnswerAccel(DotNetCallbackArgs a)
			{
				int id = ((DotNetCallbackArgsParamInt32)a.GetParamByName("ArgsID")).Value;
				// Key questions carry "Key" and file questions carry "FileName". For other ids
				// value is null.
				string value = (a.GetParamByName("Key") ?? a.GetParamByName("FileName"))?.ValueObject as string;
				// Key-text questions (id 0) come often and are not recorded, so Calls holds only
				// the actions the tests compare.
				if (id != 0)
					Calls.Add("Accel " + a);
				switch (id)
				{
					case 0:
						// The page receives "Strg+" texts for display. The stored lists keep
						// "Ctrl+", as Changed shows.
						Accel.AcceleratorByUser(value.Replace("Ctrl+", "Strg+"));
						break;
					case 1:
						keys = new Dictionary<string, string>(original);
						Accel.Clear();
						Fill();
						break;
					case 2:
					case 3:
						// items[i] indexes ChangedItems and changed[i] is that command's new key
						// list. Export (id 3) writes the same "name=keys" lines that import (id 4)
						// reads.
						Accel.GetChangedCommands(out List<int> items, out List<string> changed);
						Changed.Clear();
						Changed.AddRange(items.Select((item, i) => Accel.ChangedItems[item].Name + "=" + changed[i]));
						if (id == 3)
							File.WriteAllLines(value, Changed);
						break;
					case 4:
						foreach (string line in File.ReadAllLines(value))
							keys[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
						Accel.Clear();
						Fill();
						break;
				}
			}

			private void AnswerToolbar(DotNetCallbackArgs a)
			{
				Calls.Add("Toolbar " + a);
				int id = ((DotNetCallbackArgsParamInt32)a.GetParamByName("ArgsID")).Value;
				// The host refills the chosen toolbar's items. The test then expects exactly those
				// commands on the page.
				if (id == ToolbarPage.ArgsID.ToolbarSelected)
				{
					FillToolbar(((DotNetCallbackArgsParamInt32)a.GetParamByName("Index")).Value);
					a.Handled = true;
				}
				else if (id == ToolbarPage.ArgsID.Apply)
					a.Handled = HandleApply;
			}

			/// <summary>
			/// Single throws unless exactly one control of that name exists anywhere under the
			/// page.
			/// </summary>
			public T Get<T>(Control page, string name) where T : Control => (T)page.Controls.Find(name, true).Single();
			public ListView CommandList => Get<ListView>(Accel, "controlListViewCommand");
			public string[] Commands => CommandList.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
			public string[] Hotkeys => Get<ListView>(Accel, "controlListBoxHotkeys").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
			public string Used => Get<TextBox>(Accel, "controlTextBoxFunction").Text;
			public void Click(Control page, string button) => Get<Button>(page, button).PerformClick();

			public void SelectCategory(string name)
			{
				TreeView tree = Get<TreeView>(Accel, "controlTreeViewCategories");
				tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == name);
				Ui.Pump();
			}

			public void SelectCommand(string name)
			{
				CommandList.Items.Cast<ListViewItem>().Single(i => i.Text == name).Selected = true;
				Ui.Pump();
			}

			/// <summary>Presses the keys in the key box.</summary>
			public void Press(Keys keyData)
			{
				// OnKeyDown is protected, so it is invoked by reflection. This way the box gets
				// the key without focus or real input.
				typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(Get<TextBox>(Accel, "controlTextBoxAccel"), new object[] { new KeyEventArgs(keyData) });
				Ui.Pump();
			}

			public void Dispose()
			{
				Form.Dispose();
			}
		}

		/// <summary>Runs the action; the modal window it opens is handed to answer, which must close it.</summary>
		private static void Answering(Action<Form> answer, Action action)
		{
			// A Windows Forms timer ticks through the modal window's own message loop. So answer
			// runs while action is still blocked in ShowDialog.
			using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
			{
				timer.Tick += (s, e) =>
				{
					Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
					if (modal != null)
					{
						// The timer stops before answering, so the same window is never answered
						// twice.
						timer.Stop();
						answer(modal);
					}
				};
				timer.Start();
				action();
			}
			Ui.Pump();
		}

		private static void Answering(DialogResult result, Action action) => Answering(box => box.DialogResult = result, action);

		/// <summary>Types the path into the file dialog and presses its Open or Save button.</summary>
		private static void Answering(string path, Action action) => Answering(dialog =>
		{
			// The file name box is the editable plain ComboBox; the type filter is a DropDownList.
			// The button texts assume an English file dialog.
			WelcomeScreenTests.Find<ComboBox>(dialog).First(b => b.GetType() == typeof(ComboBox) && b.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
			WelcomeScreenTests.Find<Button>(dialog).First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
		}, action);

		[Fact]
		public void ChoosingACategoryListsItsCommandsWithIconsAndACommandShowsItsDescriptionAndKeys()
		{
			Ui.Run(() =>
			{
				using (var d = new Dialog())
				{
					d.SelectCategory("Bearbeiten");
					Assert.Equal(new[] { "Kopieren", "Rückgängig", "Neu" }, d.Commands);
					Assert.All(d.CommandList.Items.Cast<ListViewItem>(), i => Assert.True(i.ImageIndex >= 0));
					d.SelectCommand("Rückgängig");
					Assert.Equal("Beschreibung Rückgängig", d.Get<Label>(d.Accel, "labelDescription").Text);
					Assert.Equal(new[] { "Strg+Z" }, d.Hotkeys);
					d.SelectCategory("Alle Befehle");
					// Sorted ordinally because the page's order is not what is tested. Ordinally
					// "Öffnen" comes after the ASCII names.
					Assert.Equal(new[] { "Ausschneiden", "Einfügen", "Kopieren", "Neu", "Rückgängig", "Öffnen" }, d.Commands.OrderBy(c => c, StringComparer.Ordinal));
				}
			});
		}

		[Theory]
		[InlineData("Kopieren", "Strg+C")]
		[InlineData("Ausschneiden", "Strg+X")]
		public void EachBuiltInKeyHasACommandOfItsOwn(string command, string key)
		{
			Ui.Run(() =>
			{
				using (var d = new Dialog())
				{
					WelcomeScreenTests.Find<UserControlComboBox>(d.Accel).Single().SelectedIndex = 1;
					d.SelectCommand(command);
					Assert.Equal(new[] { key }, d.Hotkeys);
				}
			});
		}

		[Fact]
		public void ABuiltInCommandIsReportedOnceAfterThePageWasShownAgain()
		{
			Ui.Run(() =>
			{
				using (var d = new Dialog())
				{
					// Showing the toolbar page and returning must not make Ausschneiden appear
					// twice among the changes. Its built-in Ctrl+X is kept in front of the new
					// key.
					d.Form.TabPageVisible = 1;
					Ui.Pump();
					d.Form.TabPageVisible = 0;
					Ui.Pump();
					WelcomeScreenTests.Find<UserControlComboBox>(d.Accel).Single().SelectedIndex = 1;
					d.SelectCommand("Ausschneiden");
					d.Press(Keys.Control | Keys.K);
					d.Click(d.Accel, "controlButtonAssign");
					d.Click(d.Accel, "controlButtonOk");
					Assert.Equal(new[] { "Ausschneiden=Ctrl+X;;Ctrl+K" }, d.Changed);
				}
			});
		}

		[Fact]
		public void AssigningAndDeletingKeysIsReportedOnOk()
		{
			Ui.Run(() =>
			{
				using (var d = new Dialog())
				{
					d.SelectCategory("Datei");
					d.SelectCommand("Öffnen");
					d.Press(Keys.Control | Keys.K);
					Assert.Equal("Strg+K", d.Get<TextBox>(d.Accel, "controlTextBoxAccel").Text);
					Assert.Equal("", d.Used);
					d.Click(d.Accel, "controlButtonAssign");
					Assert.Equal(new[] { "Strg+O", "F3", "Strg+K" }, d.Hotkeys);
					// Row 1 is F3, Öffnen's second key.
					d.Get<ListView>(d.Accel, "controlListBoxHotkeys").Items[1].Selected = true;
					Ui.Pump();
					d.Click(d.Accel, "controlButtonDelete");
					Assert.Equal(new[] { "Strg+O", "Strg+K" }, d.Hotkeys);
					d.Click(d.Accel, "controlButtonOk");
					Ui.Pump();
					// OK only asks for the changes (ArgsID 2) and then reports the closing. It
					// neither exports nor imports.
					Assert.Equal(new[] { "Accel ArgsID=2", "Form ArgsID=0" }, d.Calls);
					Assert.Equal(new[] { "Öffnen=Ctrl+O;;Ctrl+K" }, d.Changed);
					Assert.False(d.Form.Visible);
				}
			});
		}

		/// <summary>
		/// A plain letter, NumLock and Shift alone are shown but cannot be assigned. Ctrl+C is
		/// taken by a built-in command. Ctrl+Back clears the box.
		/// </summary>
		[Theory]
		[InlineData(Keys.F5, "F5", true)]
		[InlineData(Keys.A, "A", false)]
		[InlineData(Keys.NumLock, "NumLock", false)]
		[InlineData(Keys.Shift | Keys.A, "Shift+A", false)]
		[InlineData(Keys.Control | Keys.K, "Strg+K", true)]
		[InlineData(Keys.Alt | Keys.D5, "Alt+5", true)]
		[InlineData(Keys.Control | Keys.Alt | Keys.Shift | Keys.K, "Strg+Alt+Shift+K", true)]
		[InlineData(Keys.Control | Keys.ControlKey, "Strg+", false)]
		[InlineData(Keys.Control | Keys.Escape, "Strg+Escape", false)]
		[InlineData(Keys.Control | Keys.C, "Strg+C", false)]
		[InlineData(Keys.Control | Keys.Back, "", false)]
		public void OnlyEditableCombinationsWithAModifierOrFunctionKeysCanBeAssigned(Keys keys, string shown, bool assignable)
		{
			Ui.Run(() =>
			{
				using (var d = new Dialog())
				{
					d.Press(keys);
					Assert.Equal(shown, d.Get<TextBox>(d.Accel, "controlTextBoxAccel").Text);
					Assert.Equal(assignable, d.Get<Button>(d.Accel, "controlButtonAssign").Enabled);
				}
			});
		}

		[Theory]
		[InlineData(DialogResult.OK, new[] { "Strg+O", "F3", "Strg+Z" }, new[] { "Öffnen=Ctrl+O;;F3;;Ctrl+Z", "Rückgängig=" })]
		[InlineData(DialogResult.Cancel, new[] { "Strg+O", "F3" }, new string[0])]
		public void AKeyOfAnotherCommandMovesOnlyWhenConfirmed(DialogResult answer, string[] hotkeys, string[] changed)
		{
			Ui.Run(() =>
			{
				using (var d = new Dialog())
				{
					d.SelectCommand("Öffnen");
					d.Press(Keys.Control | Keys.Z);
					Assert.Equal("Rückgängig", d.Used);
					Answering(answer, () => d.Click(d.Accel, "controlButtonAssign"));
					Assert.Equal(hotkeys, d.Hotkeys);
					d.Click(d.Accel, "controlButtonOk");
					Assert.Equal(changed, d.Changed);
				}
			});
		}

		[Fact]
		public void ExportImportAndResetPassTheFileAndRefillThePage()
		{
			// A fresh name per run, in the folder the file dialogs are pointed at.
			string file = Path.Combine(Ui.FileFolder, "customize" + Guid.NewGuid().ToString("N") + ".ehk");
			Ui.Run(() =>
			{
				using (var d = new Dialog())
				{
					d.SelectCommand("Neu");
					d.Press(Keys.Control | Keys.K);
					d.Click(d.Accel, "controlButtonAssign");
					Answering(file, () => d.Click(d.Accel, "controlButtonSave"));
					// Reset asks first. Afterwards the page shows the first menu again, with only
					// the original keys.
					Answering(DialogResult.OK, () => d.Click(d.Accel, "controlButtonResetAll"));
					Assert.Equal(new[] { "Neu", "Öffnen" }, d.Commands);
					Assert.Equal(new[] { "Strg+N" }, d.Hotkeys);
					Answering(file, () => d.Click(d.Accel, "controlButtonOpen"));
					Assert.Equal(new[] { "Strg+N", "Strg+K" }, d.Hotkeys);
					// Save passes the file with ArgsID 3, reset is ArgsID 1 and open is ArgsID 4.
					Assert.Equal(new[] { "Accel ArgsID=3 FileName=" + file, "Accel ArgsID=1", "Accel ArgsID=4 FileName=" + file }, d.Calls);
				}
			});
			File.Delete(file);
		}

		[Theory]
		[InlineData("Rückgängig", "Bearbeiten", true)]
		[InlineData("Ausschneiden", "Alle Befehle", true)]
		[InlineData("Rückgängig", "Bearbeiten", false)]
		public void TheListShowsEveryCommandOnceAndChoosingARowSelectsItOnThePage(string command, string category, bool answerKeys)
		{
			Ui.Run(() =>
			{
				using (var d = new Dialog(answerKeys))
				{
					string[] rows = null;
					Answering(list =>
					{
						ListView view = WelcomeScreenTests.Find<ListView>(list).Single();
						// Column 1 holds the keys, joined by ", ".
						rows = view.Items.Cast<ListViewItem>().Select(i => i.Text + ": " + i.SubItems[1].Text).ToArray();
						view.Items.Cast<ListViewItem>().Single(i => i.Text == command).Selected = true;
						list.Close();
					}, () => d.Click(d.Accel, "controlButtonList"));
					string[] expected = { "Einfügen: Strg+V", "Ausschneiden: Strg+X", "Neu: Strg+N", "Öffnen: Strg+O, F3", "Kopieren: Strg+C", "Rückgängig: Strg+Z" };
					// Without the host's answer to key texts the keys column stays empty.
					Assert.Equal(answerKeys ? expected : expected.Select(r => r.Remove(r.IndexOf(':') + 2)).ToArray(), rows);
					// Ausschneiden exists only under "Alle Befehle", so choosing it selects that
					// category.
					Assert.Equal(category, d.Get<TreeView>(d.Accel, "controlTreeViewCategories").SelectedNode.Text);
					Assert.Equal(new[] { command }, d.CommandList.SelectedItems.Cast<ListViewItem>().Select(i => i.Text));
				}
			});
		}

		[Fact]
		public void TheToolbarPageShowsToolbarCommandsAndRaisesItsEvents()
		{
			Ui.Run(() =>
			{
				using (var d = new Dialog())
				{
					d.Form.TabPageVisible = 1;
					Ui.Pump();
					ListView toolbars = d.Get<ListView>(d.Toolbar, "controlListBoxToolbars");
					ListView commands = d.Get<ListView>(d.Toolbar, "controlListViewCommand");
					toolbars.Items[1].Selected = true;
					Ui.Pump();
					Assert.Equal(new[] { "Linie", "Kreis" }, commands.Items.Cast<ListViewItem>().Select(i => i.Text));
					// Unchecking Meine reports IsChecked=False and also selects that toolbar
					// (Index=2). The later Delete button (ArgsID 6) therefore carries Id=2.
					toolbars.Items[2].Checked = false;
					foreach (string button in new[] { "controlButtonNew", "controlButtonOpen", "controlButtonSave", "controlButtonResetAll", "controlButtonOk" })
						d.Click(d.Toolbar, button);
					Ui.Pump();
					Assert.Equal(new[] {
						"Toolbar ArgsID=3 Id=1 Palette=1 Index=1",
						"Toolbar ArgsID=2 Id=2 Palette=2 IsChecked=False IsVisible=True", "Toolbar ArgsID=3 Id=2 Palette=2 Index=2",
						"Toolbar ArgsID=4", "Toolbar ArgsID=5", "Toolbar ArgsID=6 Id=2 Palette=2", "Toolbar ArgsID=1", "Toolbar ArgsID=0", "Form ArgsID=0" },
						d.Calls.SkipWhile(c => !c.Contains("Index=1")));
					Assert.False(d.Form.Visible);
				}
			});
		}

		[Theory]
		[InlineData("controlButtonOk", true, false)]
		[InlineData("controlButtonOk", false, true)]
		[InlineData("controlButtonCancel", false, false)]
		public void OkClosesOnlyWhenTheHostTakesTheChanges(string button, bool handled, bool stillOpen)
		{
			Ui.Run(() =>
			{
				using (var d = new Dialog())
				{
					d.HandleApply = handled;
					d.Form.TabPageVisible = 1;
					Ui.Pump();
					d.Click(d.Toolbar, button);
					Ui.Pump();
					Assert.Equal(stillOpen, d.Form.Visible);
				}
			});
		}

		[Theory]
		[InlineData("KREIS", new[] { "Meine/Kreis", "Zeichnen/Kreis" })]
		[InlineData("Zeichnen", new[] { "Zeichnen/" })]
		[InlineData("nichts", new string[0])]
		public void SearchFindsToolbarsAndCommandsInGroupOrderAndStepsThroughThem(string text, string[] hits)
		{
			Ui.Run(() =>
			{
				using (var d = new Dialog())
				{
					d.Form.TabPageVisible = 1;
					Ui.Pump();
					ListView toolbars = d.Get<ListView>(d.Toolbar, "controlListBoxToolbars");
					ListView commands = d.Get<ListView>(d.Toolbar, "controlListViewCommand");
					Button next = d.Get<Button>(d.Toolbar, "controlButtonSearchNext");
					d.Get<TextBox>(d.Toolbar, "userControlTextBoxSearch").Text = text;
					// The search reports ArgsID 7 some time after typing, so the test waits up to
					// two seconds and pumps meanwhile.
					DateTime until = DateTime.Now.AddSeconds(2);
					while (!d.Calls.Contains("Toolbar ArgsID=7") && DateTime.Now < until)
					{
						Thread.Sleep(20);
						Ui.Pump();
					}
					var found = new List<string>();
					for (int i = 0; i < hits.Length; i++)
					{
						found.Add(toolbars.SelectedItems[0].Text + "/" + string.Concat(commands.SelectedItems.Cast<ListViewItem>().Select(c => c.Text)));
						// Next stays enabled until the last hit is shown.
						Assert.Equal(i < hits.Length - 1, next.Enabled);
						next.PerformClick();
						Ui.Pump();
					}
					Assert.Equal(hits, found);
					Assert.Contains("Toolbar ArgsID=7", d.Calls);
				}
			});
		}

		[Fact]
		public void TheDialogSizesItselfToTheChosenPageAndReportsItsClosing()
		{
			Ui.Run(() =>
			{
				using (var d = new Dialog())
				{
					Size accel = d.Form.ClientSize;
					d.Form.TabPageVisible = 1;
					Ui.Pump();
					Size toolbar = d.Form.ClientSize;
					Assert.NotEqual(accel, toolbar);
					d.Form.TabPageVisible = 0;
					Ui.Pump();
					Assert.Equal(accel, d.Form.ClientSize);
					d.Form.Close();
					Ui.Pump();
					Assert.False(d.Form.Visible);
					// Closing hides the dialog without disposing it and reports ArgsID 0 exactly
					// once.
					Assert.False(d.Form.IsDisposed);
					Assert.Equal(new[] { "Form ArgsID=0" }, d.Calls.Where(c => c.StartsWith("Form")));
				}
			});
		}
	}
}
