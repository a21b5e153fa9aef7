/*
 * Exercises the storey manager form through its public members and simulated mouse input, every
 * test body running on the shared UI thread through Ui.Run. Each test first writes the stored
 * "FormMgrStorey" flags with SetConfig, since the form takes its starting view and name display
 * from them once shown, and ConfigValue reads them back to see what the form stored. Open fills
 * the tree and the table with the same rows and installs a callback that records each menu command
 * and acts on the two toggles. RightClick opens a context menu on a view or row, then Choose
 * searches the whole menu, submenus included through Entries, for the entry tagged with the wanted
 * id and clicks it. Assertions then check visibility, DisplayStyle, the recorded command arguments
 * and the stored flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using cadUIDotNet.Manager;
using utilUIDotNet.Config;
using utilUIDotNet.UserControls;
using Xunit;
using Style = cadUIDotNet.Manager.FormMgrStorey.DisplayStyleType;

namespace cadUIDotNet.Tests
{
	public class StoreyTests
	{
		/// <summary>
		/// Solid fill of the storey-type icon; the first test reads this exact ARGB value back from
		/// a drawn row to prove the icon is painted there.
		/// </summary>
		private static readonly Color TypeColor = Color.FromArgb(255, 0, 0, 255);

		/// <summary>
		/// Writes both flags under the section name the form uses; every test calls this first
		/// because the values are stored and so outlive the previous test and form.
		/// </summary>
		private static void SetConfig(bool usingTree, bool showItemNames)
		{
			using (var config = new UtConfig("FormMgrStorey"))
			{
				config.ChgBool("usingTree", usingTree);
				config.ChgBool("showItemNames", showItemNames);
			}
		}

		/// <summary>
		/// value starts false and GetBool fills it by reference; a new config object is opened on
		/// each call, so the read sees what the form has written up to then.
		/// </summary>
		private static bool ConfigValue(string key)
		{
			bool value = false;
			using (var config = new UtConfig("FormMgrStorey"))
				config.GetBool(key, ref value);
			return value;
		}

		/// <summary>Fills and shows the form as the CAD program does; it answers 1021 and 1022 the same way.</summary>
		private static FormMgrStorey Open(List<UserControlElement.MenuCommandEventArgs> calls, params string[] names)
		{
			// Both views get identical rows, so whichever view DisplayStyle shows, row 1 is "OG1"
			// and the tests need not care which one is filled.
			var form = new FormMgrStorey();
			using (var bitmap = new Bitmap(16, 16))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
					g.Clear(TypeColor);
				// The icon goes into the shared image list and its returned index is what each
				// row's ImageStoreyType holds.
				int type = utilUIDotNet.utilUI.ResourceImageList.AddBitmap("test_storey_type", bitmap, Color.Magenta, false);
				foreach (string name in names)
				{
					form.Tree.Items.Add(new UserControlElementTreeMgrStoreyItemData { Text = name, ImageStoreyType = type });
					form.Table.Items.Add(new UserControlElementTableMgrStoreyItemData { Text = name, ImageStoreyType = type });
				}
			}
			// Stands in for the host: every command is recorded, TreeView swaps Tree and Table,
			// ShowText flips the table's ShowItemNames, and all other commands are only recorded.
			form.ElementCallback += (sender, args) =>
			{
				var command = (UserControlElement.MenuCommandEventArgs)args;
				calls.Add(command);
				// Command is converted before the comparison with the ushort ids, so the check
				// holds whatever integer type it arrives as.
				if (Convert.ToInt32(command.Command) == MgrStoreyContextMenuCommand.TreeView)
					form.DisplayStyle = form.DisplayStyle == Style.Tree ? Style.Table : Style.Tree;
				else if (Convert.ToInt32(command.Command) == MgrStoreyContextMenuCommand.ShowText)
					((UserControlElementTableMgrStorey)form.Table).ShowItemNames = !((UserControlElementTableMgrStorey)form.Table).ShowItemNames;
				// Marked handled so the form treats the command as answered by the host.
				args.Handled = true;
			};
			// Pumping after Show lets layout and queued messages finish, so rows have their final
			// positions before Row reads Top.
			form.Show();
			Ui.Pump();
			return form;
		}

		private static UserControlElement View(FormMgrStorey form)
		{
			// Any style other than Tree, Section included, yields the table.
			return form.DisplayStyle == Style.Tree ? (UserControlElement)form.Tree : form.Table;
		}

		private static UserControlElementItem Row(UserControlElement view, int index)
		{
			// Only visible items count, ordered top to bottom, so index 1 is the second row on
			// screen; ElementAt throws when fewer rows are shown.
			return view.Controls.OfType<UserControlElementItem>().Where(c => c.Visible).OrderBy(c => c.Top).ElementAt(index);
		}

		/// <summary>A right click as the user gives it: pressed and released over the control.</summary>
		private static void RightClick(Control control, int x, int y)
		{
			// Calls the protected OnMouseDown and OnMouseUp declared on Control through
			// reflection, which raises the control's mouse handlers without real input.
			var args = new MouseEventArgs(MouseButtons.Right, 1, x, y, 0);
			foreach (string name in new[] { "OnMouseDown", "OnMouseUp" })
				typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
			Ui.Pump();
		}

		/// <summary>Clicks the menu entry with the command id in the menu that is open, which then closes.</summary>
		private static void Choose(ContextMenuStrip menu, ushort command)
		{
			// Fails at once when the right click did not open this menu.
			Assert.True(menu.Visible);
			// Single requires exactly one entry anywhere in the menu tree to carry that id as a
			// ushort Tag.
			Entries(menu.Items).Single(item => item.Tag is ushort id && id == command).PerformClick();
			menu.Close();
			Ui.Pump();
		}

		private static IEnumerable<ToolStripItem> Entries(ToolStripItemCollection items)
		{
			// Depth first: each entry comes before the entries of its drop-down.
			foreach (ToolStripItem item in items)
			{
				yield return item;
				if (item is ToolStripDropDownItem dropDownItem)
					foreach (ToolStripItem inner in Entries(dropDownItem.DropDownItems))
						yield return inner;
			}
		}

		private static void ChooseInListMenu(FormMgrStorey form, ushort command)
		{
			// Aims 10 pixels above the bottom-left corner of the view, below the few rows the
			// tests add, so the menu for the list opens rather than the one for a row.
			RightClick(View(form), 10, View(form).ClientSize.Height - 10);
			Choose(form.MgrStoreyContextMenu.ControlContextMenuStrip, command);
		}

		/// <summary>
		/// Starts in the table, checks the second row's icon pixel and data, switches to the tree
		/// through the menu, and reopens twice to prove both the view and the name display are
		/// stored: open two must come up as a tree, open three as a table with names shown.
		/// </summary>
		[Fact]
		public void StoreysShowInTheTableAndTheViewAndShowNamesAreRemembered()
		{
			Ui.Run(() =>
			{
				SetConfig(false, false);
				var calls = new List<UserControlElement.MenuCommandEventArgs>();
				FormMgrStorey form = Open(calls, "EG", "OG1");
				Assert.True(form.Table.Visible);
				Assert.False(form.Tree.Visible);
				UserControlElementItem row = Row(form.Table, 1);
				using (var bitmap = new Bitmap(row.Width, row.Height))
				{
					row.DrawToBitmap(bitmap, new Rectangle(Point.Empty, row.Size));
					Assert.Equal(TypeColor.ToArgb(), bitmap.GetPixel(12, 10).ToArgb());
				}
				Assert.Equal("OG1", ((UserControlElementTableMgrStoreyItemData)row.ItemData).Text);

				ChooseInListMenu(form, MgrStoreyContextMenuCommand.TreeView);
				Assert.True(form.Tree.Visible);
				Assert.False(form.Table.Visible);
				form.Close();
				form.Dispose();

				form = Open(calls, "EG", "OG1");
				Assert.Equal(Style.Tree, form.DisplayStyle);
				// Two names give two visible tree rows.
				Assert.Equal(2, form.Tree.Controls.OfType<UserControlElementTreeMgrStoreyItem>().Count(c => c.Visible));
				ChooseInListMenu(form, MgrStoreyContextMenuCommand.TreeView);
				// The TreeView toggle brings the table back; ShowText then turns names on, and the
				// third form must find both choices stored.
				ChooseInListMenu(form, MgrStoreyContextMenuCommand.ShowText);
				Assert.Equal(Style.Table, form.DisplayStyle);
				form.Close();
				form.Dispose();

				form = Open(calls, "EG");
				Assert.Equal(Style.Table, form.DisplayStyle);
				Assert.True(((UserControlElementTableMgrStorey)form.Table).ShowItemNames);
				form.Close();
				form.Dispose();
			});
		}

		/// <summary>
		/// Commands of the list menu carry no storey: the element is the active view and ItemData
		/// is null; Single also proves exactly one callback was made.
		/// </summary>
		[Theory]
		[InlineData(false, MgrStoreyContextMenuCommand.SaveAll)]
		[InlineData(true, MgrStoreyContextMenuCommand.HideGrid)]
		public void TheListMenuSendsTheChosenCommand(bool usingTree, ushort command)
		{
			Ui.Run(() =>
			{
				SetConfig(usingTree, false);
				var calls = new List<UserControlElement.MenuCommandEventArgs>();
				FormMgrStorey form = Open(calls, "EG", "OG1");
				ChooseInListMenu(form, command);
				UserControlElement.MenuCommandEventArgs call = calls.Single();
				Assert.Equal(command, call.Command);
				Assert.Same(View(form), call.Element);
				Assert.Null(call.ItemData);
				form.Close();
				form.Dispose();
			});
		}

		/// <summary>
		/// A right click on the second row must select it and open the row menu, and the chosen
		/// command must carry that row's data, with "Item=OG1" as the last parameter.
		/// </summary>
		[Theory]
		[InlineData(false, MgrStoreyContextMenuItemCommand.Lock)]
		[InlineData(true, MgrStoreyContextMenuItemCommand.Unload)]
		public void TheStoreyMenuSendsTheChosenCommandWithThatStorey(bool usingTree, ushort command)
		{
			Ui.Run(() =>
			{
				SetConfig(usingTree, false);
				var calls = new List<UserControlElement.MenuCommandEventArgs>();
				FormMgrStorey form = Open(calls, "EG", "OG1", "OG2");
				UserControlElementItem row = Row(View(form), 1);
				RightClick(row, 30, 5);
				Assert.True(row.ItemData.Selected);
				Choose(form.MgrStoreyContextMenu.ControlContextMenuStripForItems, command);
				UserControlElement.MenuCommandEventArgs call = calls.Single();
				Assert.Equal(command, call.Command);
				Assert.Same(row.ItemData, call.ItemData);
				Assert.Equal("Item=OG1", call.Params.Last().ToString());
				form.Close();
				form.Dispose();
			});
		}

		/// <summary>
		/// The form opens with no rows and one is added afterwards with only a lock image; the test
		/// scans the middle pixel line of the drawn row for the lock's red.
		/// </summary>
		[Fact]
		public void ATreeRowShowsTheLockOfItsStorey()
		{
			Ui.Run(() =>
			{
				SetConfig(true, false);
				// No names, so the added row is the only one and Row(form.Tree, 0) finds it.
				FormMgrStorey form = Open(new List<UserControlElement.MenuCommandEventArgs>());
				Color lockColor = Color.FromArgb(255, 255, 0, 0);
				using (var bitmap = new Bitmap(16, 16))
				{
					using (Graphics g = Graphics.FromImage(bitmap))
						g.Clear(lockColor);
					int locked = utilUIDotNet.utilUI.ResourceImageList.AddBitmap("test_storey_locked", bitmap, Color.Magenta, false);
					form.Tree.Items.Add(new UserControlElementTreeMgrStoreyItemData { Text = "EG", ImageStoreyLocked = locked });
				}
				Ui.Pump();
				UserControlElementItem row = Row(form.Tree, 0);
				using (var bitmap = new Bitmap(row.Width, row.Height))
				{
					row.DrawToBitmap(bitmap, new Rectangle(Point.Empty, row.Size));
					Assert.Contains(lockColor.ToArgb(), Enumerable.Range(0, row.Width).Select(x => bitmap.GetPixel(x, row.Height / 2).ToArgb()));
				}
				form.Close();
				form.Dispose();
			});
		}

		/// <summary>
		/// Disposing a second storey form must leave the first form's section panel working: a
		/// control the host places in it is sized to the panel's client area and follows a later
		/// resize of the form.
		/// </summary>
		[Fact]
		public void TheSectionPanelSizesWhatTheHostPutsIntoItAlsoWhenAnotherStoreyFormIsDisposed()
		{
			Ui.Run(() =>
			{
				SetConfig(false, false);
				FormMgrStorey form = Open(new List<UserControlElement.MenuCommandEventArgs>(), "EG");
				// Creating and disposing another form here is the case under test; the first form
				// must keep sizing its section panel afterwards.
				new FormMgrStorey().Dispose();
				form.DisplayStyle = Style.Section;
				var hostControl = new Panel();
				form.ControlPanelHeightSection.Controls.Add(hostControl);
				form.ClientSize = new Size(400, 500);
				Ui.Pump();
				Assert.True(form.ControlPanelHeightSection.Visible);
				Assert.False(form.Table.Visible || form.Tree.Visible);
				Assert.Equal(form.ControlPanelHeightSection.ClientSize, hostControl.Size);
				form.ClientSize = new Size(300, 200);
				Ui.Pump();
				// The host control ending up exactly 300 by 200 shows the panel fills the whole
				// client area of the form.
				Assert.Equal(new Size(300, 200), hostControl.Size);
				form.Close();
				form.Dispose();
			});
		}

		/// <summary>
		/// Last goes back to the most recent Tree or Table style and never to Section; for example
		/// in a table setup, Tree then Last gives Table, and Section, Tree, Last also gives Table,
		/// the style before Tree.
		/// </summary>
		[Theory]
		[InlineData(false, new[] { Style.Section, Style.Last }, Style.Table)]
		[InlineData(true, new[] { Style.Section, Style.Last }, Style.Tree)]
		[InlineData(false, new[] { Style.Tree, Style.Last }, Style.Table)]
		[InlineData(false, new[] { Style.Section, Style.Tree, Style.Last }, Style.Table)]
		public void LastReturnsToTheViewBeforeAndNeverToSection(bool usingTree, Style[] styles, Style expected)
		{
			Ui.Run(() =>
			{
				SetConfig(usingTree, false);
				FormMgrStorey form = Open(new List<UserControlElement.MenuCommandEventArgs>());
				foreach (Style style in styles)
					form.DisplayStyle = style;
				Assert.Equal(expected, form.DisplayStyle);
				Assert.Equal(expected == Style.Tree, form.Tree.Visible);
				Assert.Equal(expected == Style.Table, form.Table.Visible);
				// Whatever Last picks, the section panel ends up hidden.
				Assert.False(form.ControlPanelHeightSection.Visible);
				form.Close();
				form.Dispose();
			});
		}

		/// <summary>
		/// Before Show nothing is written: neither setting Section on the form nor turning names on
		/// for a separate table changes the stored flags. After Show the tree is loaded from them,
		/// Section stores usingTree as false and Last stores true again.
		/// </summary>
		[Fact]
		public void SettingsAreSavedOnlyOnceLoadedAndSectionIsSavedAsNoTree()
		{
			Ui.Run(() =>
			{
				SetConfig(true, false);
				var form = new FormMgrStorey();
				form.DisplayStyle = Style.Section;
				var table = new UserControlElementTableMgrStorey();
				table.ShowItemNames = true;
				Assert.True(ConfigValue("usingTree"));
				Assert.False(ConfigValue("showItemNames"));

				form.Show();
				Ui.Pump();
				Assert.Equal(Style.Tree, form.DisplayStyle);
				Assert.True(ConfigValue("usingTree"));
				form.DisplayStyle = Style.Section;
				Assert.False(ConfigValue("usingTree"));
				form.DisplayStyle = Style.Last;
				Assert.True(ConfigValue("usingTree"));
				form.Close();
				form.Dispose();
				table.Dispose();
			});
		}

		[Theory]
		[InlineData(false, typeof(MgrStoreyContextMenuCommand))]
		[InlineData(true, typeof(MgrStoreyContextMenuItemCommand))]
		public void TheMenuEntriesCarryTheCommandIds(bool forItems, Type commands)
		{
			var menu = new UserControlMgrStoreyContextMenu();
			ContextMenuStrip strip = forItems ? menu.ControlContextMenuStripForItems : menu.ControlContextMenuStrip;
			// Every entry except separators must carry a ushort Tag; a missing or other tag makes
			// the cast throw.
			IEnumerable<ushort> tags = Entries(strip.Items).Where(item => !(item is ToolStripSeparator)).Select(item => (ushort)item.Tag);
			// The ids are the values of all public static fields of the command class; both lists
			// are sorted, so order does not matter but a missing, extra or duplicated id does.
			IEnumerable<ushort> ids = commands.GetFields(BindingFlags.Public | BindingFlags.Static).Select(field => (ushort)field.GetValue(null));
			Assert.Equal(ids.OrderBy(id => id), tags.OrderBy(id => id));
			menu.Dispose();
		}
	}
}
