/*
 * Exercises the layer manager and the classification tree through simulated mouse and key events.
 * OpenLayer fills the layer and filter trees with rows that carry a solid test image, builds a
 * four-button filter toolbar and records every ElementCallback. The splitter position is stored as
 * a percentage under the FormMgrLayer configuration key. Tests set and read that value with the
 * helpers below, so one form's stored position affects the next form opened. Mouse, Click and
 * ClickArrow call the protected Control handlers by reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using cadUIDotNet.Manager;
using CutilDotNet.Util;
using utilUIDotNet.Config;
using utilUIDotNet.Controls;
using utilUIDotNet.Controls.Basic;
using utilUIDotNet.UserControls;
using Xunit;

namespace cadUIDotNet.Tests
{
	public class LayerClassifyTests
	{
		/// <summary>
		/// Solid green, so a sampled pixel can prove the row image was drawn.
		/// </summary>
		private static readonly Color ImageColor = Color.FromArgb(255, 0, 128, 0);

		private static void SetSplitterConfig(int percent)
		{
			using (var config = new UtConfig("FormMgrLayer"))
				config.ChgInt("splitterDistance", percent);
		}

		private static int SplitterConfig()
		{
			// Returns -1 when GetInt leaves the passed value unchanged.
			int value = -1;
			using (var config = new UtConfig("FormMgrLayer"))
				config.GetInt("splitterDistance", ref value);
			return value;
		}

		private static UserControlElementTreeMgrDefaultItemData Row(string text, int image = -1)
		{
			// One text item and one image item per row; an image index of -1 gives a row without a
			// registered image.
			var row = new UserControlElementTreeMgrDefaultItemData { TextCount = 1, ImageCount = 1 };
			row.GetTextItem(0).Text = text;
			row.GetImageItem(0).ImageIndex = image;
			return row;
		}

		/// <summary>The layer manager as the CAD program fills it: layers, filters and the filter toolbar (command 3 disabled, 4 a toggle).</summary>
		private static FormMgrLayer OpenLayer(List<DotNetCallbackArgs> calls, string[] layers, string[] filters)
		{
			var form = new FormMgrLayer();
			// The buttons keep the bitmap.
			var bitmap = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bitmap))
				g.Clear(ImageColor);
			// The returned index is what the rows' image items refer to.
			int image = utilUIDotNet.utilUI.ResourceImageList.AddBitmap("test_layer", bitmap, Color.Magenta, false);
			foreach (string name in layers)
				form.TreeLayer.Items.Add(Row(name, image));
			foreach (string name in filters)
				form.TreeFilter.Items.Add(Row(name, image));
			// Commands 1 to 4 land at toolbar indexes 0 to 3; only command 4 gets the value 1
			// instead of -1.
			for (int command = 1; command <= 4; command++)
				form.AddToolStripFilterButton(0, command, bitmap, "B" + command, "", command == 4 ? 1 : -1, false);
			form.SetToolStripFilterItemEnabled(0, 3, false);
			form.ShowToolStripFilterGroup(0);
			form.ElementCallback += (sender, args) => calls.Add(args);
			form.Show();
			Ui.Pump();
			return form;
		}

		private static IEnumerable<Control> All(Control control)
		{
			// Depth-first, parent before its children, so Single finds a control at any nesting
			// depth.
			foreach (Control child in control.Controls)
			{
				yield return child;
				foreach (Control inner in All(child))
					yield return inner;
			}
		}

		private static UserControlElementItem[] Rows(UserControlElement element)
		{
			// Only visible items, ordered top to bottom, so indexes follow the displayed order and
			// collapsed children drop out.
			return element.Controls.OfType<UserControlElementItem>().Where(c => c.Visible).OrderBy(c => c.Top).ToArray();
		}

		private static void Mouse(Control control, string method, MouseButtons button, Point location)
		{
			var args = new MouseEventArgs(button, 1, location.X, location.Y, 0);
			// One click count, no wheel delta.
			typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
		}

		/// <summary>A left click as the user gives it: moved over, pressed and released.</summary>
		private static void Click(Control control, Point location)
		{
			// A move without buttons first, then press and release with the left button.
			foreach (string method in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
				Mouse(control, method, method == "OnMouseMove" ? MouseButtons.None : MouseButtons.Left, location);
			Ui.Pump();
		}

		private static void ClickButton(ControlToolStrip toolStrip, int index)
		{
			Rectangle bounds = toolStrip.Items[index].Bounds;
			// Clicks the centre of the item's bounds.
			Click(toolStrip, new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2));
		}

		private static void ClickArrow(ControlPictureBox arrow)
		{
			typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(arrow, new object[] { EventArgs.Empty });
			Ui.Pump();
		}

		[Fact]
		public void LayersAndFiltersShowWithTextAndImageAndCanBeSelected()
		{
			Ui.Run(() =>
			{
				FormMgrLayer form = OpenLayer(new List<DotNetCallbackArgs>(), new[] { "Wand", "Decke" }, new[] { "Tragwerk" });
				foreach (UserControlElement tree in new UserControlElement[] { form.TreeLayer, form.TreeFilter })
				{
					UserControlElementItem row = Rows(tree).Last();
					Assert.Equal(tree == form.TreeLayer ? "Decke" : "Tragwerk", row.ItemData.GetTextItem(0).Text);
					using (var bitmap = new Bitmap(row.Width, row.Height))
					{
						row.DrawToBitmap(bitmap, new Rectangle(Point.Empty, row.Size));
						// Column 12 at mid-height falls on the row's image.
						Assert.Equal(ImageColor.ToArgb(), bitmap.GetPixel(12, row.Height / 2).ToArgb());
					}
					Click(row, new Point(60, row.Height / 2));
					Assert.True(row.ItemData.Selected);
				}
				// Selecting the last layer row and then a filter row leaves the first layer row
				// unselected.
				Assert.False(Rows(form.TreeLayer).First().ItemData.Selected);
				form.Close();
				form.Dispose();
			});
		}

		[Fact]
		public void FilterButtonsSendTheirCommandsTheToggleKeepsItsStateADisabledButtonDoesNothing()
		{
			Ui.Run(() =>
			{
				var calls = new List<DotNetCallbackArgs>();
				FormMgrLayer form = OpenLayer(calls, new[] { "Wand" }, new[] { "Tragwerk" });
				ControlToolStrip toolStrip = All(form).OfType<ControlToolStrip>().Single();
				SplitContainer split = All(form).OfType<SplitContainer>().Single();
				int distance = split.SplitterDistance;
				// Indexes 0, 2, 3, 3, 3, 1 are commands 1, 3, 4, 4, 4, 2: the disabled command 3
				// sends nothing, and the toggle alternates True, False, True.
				foreach (int index in new[] { 0, 2, 3, 3, 3, 1 })
					ClickButton(toolStrip, index);
				Assert.Equal(new[] { "Command=1", "Command=4 Checked=True", "Command=4 Checked=False", "Command=4 Checked=True", "Command=2" },
					calls.Select(call => string.Join(" ", call.Params.Skip(1))));
				Assert.True(((ToolStripButton)toolStrip.Items[3]).Checked);
				// Toolbar buttons must not collapse the filter area the way an empty toolbar click
				// does.
				Assert.Equal(distance, split.SplitterDistance);
				form.Close();
				form.Dispose();
			});
		}

		[Fact]
		public void TheArrowAndTheEmptyToolbarCollapseAndRestoreTheFilterAreaAndThePositionIsRemembered()
		{
			Ui.Run(() =>
			{
				SetSplitterConfig(0);
				FormMgrLayer form = OpenLayer(new List<DotNetCallbackArgs>(), new[] { "Wand" }, new[] { "Tragwerk" });
				SplitContainer split = All(form).OfType<SplitContainer>().Single();
				ControlToolStrip toolStrip = All(form).OfType<ControlToolStrip>().Single();
				int height = split.ClientRectangle.Height;
				// The user drags the splitter to 50.82 %: 51 is stored.
				int distance = (int)(height * 0.5082);
				split.SplitterDistance = distance;
				Ui.Pump();
				Assert.Equal(51, SplitterConfig());
				// 60 pixels from the toolbar's right end, a point past the four buttons.
				Point empty = new Point(toolStrip.Width - 60, toolStrip.Height / 2);
				foreach (Action collapse in new Action[] { () => ClickArrow(All(form).OfType<ControlPictureBox>().Single()), () => Click(toolStrip, empty) })
				{
					collapse();
					// Only the toolbar is left of the filter area.
					Assert.InRange(split.Panel2.Height, toolStrip.Height, toolStrip.Height + 3);
					// Collapsing must not overwrite the stored 51.
					Assert.Equal(51, SplitterConfig());
					collapse();
					// Restoring uses the stored 51 %, not the exact dragged pixel distance.
					Assert.Equal((int)(height * 0.51), split.SplitterDistance);
				}
				form.Close();
				form.Dispose();

				// Reopening with no filters must still apply the 51 % saved by the previous form.
				form = OpenLayer(new List<DotNetCallbackArgs>(), new[] { "Wand" }, new string[0]);
				split = All(form).OfType<SplitContainer>().Single();
				Assert.Equal((int)(split.ClientRectangle.Height * 0.51), split.SplitterDistance);
				form.Close();
				form.Dispose();
			});
		}

		[Theory]
		[InlineData(0, 0.85)]
		[InlineData(-20, 0.85)]
		[InlineData(90, 0.85)]
		[InlineData(30, 0.30)]
		public void TheStoredSplitterPositionOpensTheFormAndOutOfRangeBecomes85Percent(int stored, double fraction)
		{
			Ui.Run(() =>
			{
				SetSplitterConfig(stored);
				FormMgrLayer form = OpenLayer(new List<DotNetCallbackArgs>(), new[] { "Wand" }, new string[0]);
				SplitContainer split = All(form).OfType<SplitContainer>().Single();
				// Stored values 0, -20 and 90 open at 85 %, while 30 opens at 30 %.
				Assert.Equal((int)(split.ClientRectangle.Height * fraction), split.SplitterDistance);
				form.Close();
				form.Dispose();
			});
		}

		[Fact]
		public void TheClassificationTreeShowsNestedEntriesAndExpandsAndCollapsesThem()
		{
			Ui.Run(() =>
			{
				var form = new FormMgrClassify();
				UserControlElementTreeItemData wall = Row("Wand");
				UserControlElementTreeItemData inner = Row("Innenwand");
				form.Tree.Items.Add(wall);
				form.Tree.Items.Add(Row("Decke"));
				wall.Items.Add(Row("Aussenwand"));
				wall.Items.Add(inner);
				inner.Items.Add(Row("Tragend"));
				form.Show();
				Ui.Pump();
				Func<string[]> shown = () => Rows(form.Tree).Select(row => row.ItemData.GetTextItem(0).Text).ToArray();
				Assert.Equal(new[] { "Wand", "Decke" }, shown());

				foreach (UserControlElementTreeItemData item in new[] { wall, inner })
				{
					// Clicking the row first gives it the Right key that expands it; wall is
					// expanded before inner, so inner's child becomes visible.
					Click(item.Control, new Point(5, 5));
					typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item.Control, new object[] { new KeyEventArgs(Keys.Right) });
					Ui.Pump();
				}
				Assert.Equal(new[] { "Wand", "Aussenwand", "Innenwand", "Tragend", "Decke" }, shown());
				UserControlElementItem[] rows = Rows(form.Tree);
				// Indentation grows with depth: Tragend (level 2) lies right of Innenwand (level
				// 1), which lies right of Wand (level 0).
				Assert.True(rows[3].Left > rows[2].Left && rows[2].Left > rows[0].Left);

				// Collapsing wall hides all its descendants, including the still-expanded inner
				// and its child.
				typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(wall.Control, new object[] { new KeyEventArgs(Keys.Left) });
				Ui.Pump();
				Assert.Equal(new[] { "Wand", "Decke" }, shown());
				form.Close();
				form.Dispose();
			});
		}
	}
}
