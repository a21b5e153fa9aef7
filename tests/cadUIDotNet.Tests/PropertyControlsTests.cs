/*
 * Checks the property panel's font, image, pen and line-type rows and the data-set chooser, mostly
 * through the data objects behind the rows. Panel builds a FormMgrProperty with one tree row per
 * named data and records each ValueChanged under the row's name. It answers pen-colour and
 * line-type callbacks from its two colour tables, so a pixel read back from a drawn row can be
 * compared with a table entry. DataSets builds and shows a small chooser tree whose private
 * controls are reached through Field. The last three tests work on data objects alone, without a
 * window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using cadUIDotNet.Manager;
using cadUIDotNet.Property;
using CutilDotNet.Util;
using utilUIDotNet.Controls.Basic;
using utilUIDotNet.UserControls;
using utilUIDotNet.UserControls.Basic;
using Xunit;

namespace cadUIDotNet.Tests
{
	public class PropertyControlsTests
	{
		/// <summary>
		/// The property panel with one row per property, each data's ValueChanged recorded, answering the pen and line
		/// type questions as the CAD program does: pen colours from a table, a line type as a bitmap of one colour.
		/// </summary>
		private sealed class Panel : IDisposable
		{
			/// <summary>
			/// Indexed by the callback's Pen number, so pens must stay within 0 to 2; pen 0 gives
			/// Color.Empty, and its row is expected to show only its background.
			/// </summary>
			public static readonly Color[] Pens = { Color.Empty, Color.Red, Color.Blue };
			public static readonly Color[] LineTypes = { Color.Green, Color.Orange };
			public readonly FormMgrProperty Form = new FormMgrProperty();
			public readonly List<string> Changes = new List<string>();
			public readonly Dictionary<string, UserControlElementTreeMgrPropertyItemData> Rows = new Dictionary<string, UserControlElementTreeMgrPropertyItemData>();

			public Panel(params (string Name, UserControlPropertyBaseData Data)[] rows)
			{
				foreach (var (name, data) in rows)
				{
					var row = new UserControlElementTreeMgrPropertyItemData();
					row.GetTextItem(0).Text = name;
					// Captures the row name of this iteration, so Changes lists rows in the order
					// their values changed.
					data.ValueChanged += d => Changes.Add(name);
					row.PropertyItemData = data;
					Rows[name] = row;
					Form.Tree.Items.Add(row);
				}
				Form.ElementCallback += (sender, args) =>
				{
					if (args is UserControlPropertyPenData.GetColorFromPenCallbackEventArgs pen)
					{
						pen.Color = Pens[pen.Pen];
						pen.Handled = true;
					}
					if (args is UserControlPropertyLineTypeData.GetBitmapFromLineTypeCallbackEventArgs lineType)
					{
						// A bitmap of one colour, so any pixel the row draws from it shows that
						// colour; the Graphics is disposed, while the bitmap goes to the callback.
						lineType.Bitmap = new Bitmap(40, 4);
						using (Graphics g = Graphics.FromImage(lineType.Bitmap))
							g.Clear(LineTypes[lineType.LineType]);
						lineType.Handled = true;
					}
				};
				Form.Show();
				Ui.Pump();
			}

			public UserControlElementItem Control(string name) => Rows[name].PropertyItemData.Control;

			public void Dispose()
			{
				Form.Close();
				Form.Dispose();
			}
		}

		private static Color Shown(Control control, int x, int y)
		{
			using (var shown = new Bitmap(control.Width, control.Height))
			{
				control.DrawToBitmap(shown, new Rectangle(Point.Empty, control.Size));
				return shown.GetPixel(x, y);
			}
		}

		private static UserControlPropertyOptionFontData Fonts()
		{
			var data = new UserControlPropertyOptionFontData();
			// Passing OptionCount as the index appends, so the three fonts land at 0, 1 and 2, and
			// the third argument repeats that index.
			foreach (string font in new[] { "DejaVu Sans", "DejaVu Serif", "Nimbus Roman" })
				data.SetOption(data.OptionCount, font, data.OptionCount);
			data.SetHeader(0, 0, "Zuletzt");
			data.SetHeader(1, 1, "Alle");
			return data;
		}

		/// <summary>
		/// Clicking the row opens its font list dropped down. The choice of index 2 must then be
		/// committed exactly once, by Return, by clicking the other row, or by waiting past the
		/// auto-commit time. Only the first two hide the list.
		/// </summary>
		[Theory]
		[InlineData("enter")]
		[InlineData("leave")]
		[InlineData("wait")]
		public void AChosenFontIsTakenOnEnterOnLeavingOrAfterAWhile(string how)
		{
			Ui.Run(() =>
			{
				UserControlPropertyOptionFontData data = Fonts();
				using (var panel = new Panel(("Schrift", data), ("Farbe", new UserControlPropertyPenData { Pen = 1 })))
				{
					Ui.Click(panel.Control("Schrift"));
					ControlFontComboBox comboBox = panel.Control("Schrift").Controls.OfType<ControlFontComboBox>().Single();
					Assert.True(comboBox.Visible);
					Assert.True(comboBox.DroppedDown);
					Assert.Equal(new[] { "DejaVu Sans", "DejaVu Serif", "Nimbus Roman" }, comboBox.Items.Cast<string>());
					comboBox.SelectedIndex = 2;
					if (how == "enter")
						Ui.Call(typeof(Control), comboBox, "OnKeyDown", new KeyEventArgs(Keys.Return));
					else if (how == "leave")
						Ui.Click(panel.Rows["Farbe"].Control);
					else
					{
						// Sleeps 50 ms past the auto-commit delay, then raises Idle by hand, which
						// the commit is expected to follow.
						Thread.Sleep(utilUIDotNet.utilUI.Times.AutoCommitValue + 50);
						Application.RaiseIdle(EventArgs.Empty);
					}
					Ui.Pump();
					Assert.Equal(2, data.SelectedIndex);
					Assert.Equal(new[] { "Schrift" }, panel.Changes);
					Assert.Equal(how != "wait", !comboBox.Visible);
				}
			});
		}

		[Fact]
		public void ClickingAnImageOfTheRowSelectsIt()
		{
			Ui.Run(() =>
			{
				var data = new UserControlPropertyOptionImageData { OptionCount = 3 };
				for (int i = 0; i < 3; i++)
					using (var bitmap = new Bitmap(16, 16))
						data.SetOption(i, bitmap.GetHbitmap(), "Bild " + i);
				using (var panel = new Panel(("Stil", data)))
				{
					UserControlImageListView view = panel.Control("Stil").Controls.OfType<UserControlImageListView>().Single();
					// The x coordinate is two view heights plus three pixels in, which the
					// assertion expects to fall on the third image.
					Ui.Call(typeof(Control), view, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, view.Height * 2 + 3, 5, 0));
					Assert.Equal(2, data.SelectedIndex);
					Assert.Equal(new[] { "Stil" }, panel.Changes);
				}
			});
		}

		[Fact]
		public void PenAndLineTypeShowWhatTheHostGivesAndAClickLetsTheHostChooseAnother()
		{
			Ui.Run(() =>
			{
				var penData = new UserControlPropertyPenData { Pen = 1 };
				var noPenData = new UserControlPropertyPenData { Pen = 0 };
				var lineTypeData = new UserControlPropertyLineTypeData();
				// These handlers act as the host choosing another pen or line type when the row is
				// clicked, so the redraw must pick up 2 and 1.
				penData.ValueChanged += d => penData.Pen = 2;
				lineTypeData.ValueChanged += d => lineTypeData.LineType = 1;
				using (var panel = new Panel(("Farbe", penData), ("Keine", noPenData), ("Linie", lineTypeData)))
				{
					Control pen = panel.Control("Farbe"), noPen = panel.Control("Keine"), lineType = panel.Control("Linie");
					// Pen 1 maps to red and line type 0 to green through the tables; the pen-0 row
					// is sampled near its right edge against its background.
					Assert.Equal(Color.Red.ToArgb(), Shown(pen, pen.Width / 2, pen.Height / 2).ToArgb());
					Assert.Equal(noPen.BackColor.ToArgb(), Shown(noPen, noPen.Width - 5, noPen.Height / 2).ToArgb());
					Assert.Equal(Color.Green.ToArgb(), Shown(lineType, 5, lineType.Height / 2).ToArgb());
					Ui.Click(pen);
					Ui.Click(lineType);
					Assert.Equal(new[] { "Farbe", "Linie" }, panel.Changes);
					Assert.Equal(Color.Blue.ToArgb(), Shown(pen, pen.Width / 2, pen.Height / 2).ToArgb());
					Assert.Equal(Color.Orange.ToArgb(), Shown(lineType, 5, lineType.Height / 2).ToArgb());
				}
			});
		}

		/// <summary>The data-set chooser over Wand (Innenwand, Aussenwand), decke, Boden (Estrich).</summary>
		private static FormSelectDataSet DataSets()
		{
			var tree = new PropertyDataSetTree();
			foreach (string name in new[] { "Wand", "decke", "Boden" })
				tree.Items.Add(new PropertyDataSetNode { Name = name });
			tree.Items[0].Items.Add(new PropertyDataSetNode { Name = "Innenwand" });
			tree.Items[0].Items.Add(new PropertyDataSetNode { Name = "Aussenwand" });
			tree.Items[2].Items.Add(new PropertyDataSetNode { Name = "Estrich" });
			var form = new FormSelectDataSet();
			form.LoadData(tree);
			form.Show();
			Ui.Pump();
			return form;
		}

		/// <summary>
		/// Reads a private instance field by name; a wrong name makes GetField return null, and the
		/// call then throws.
		/// </summary>
		private static T Field<T>(object form, string name) => (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

		private static IEnumerable<string> Names(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().Select(n => n.Text);

		/// <summary>
		/// OK with no filter returns the two selected top nodes, decke and Wand. With WAND, the two
		/// children under Wand come back in their selection order. A double-click returns Boden,
		/// the first node, and Cancel returns none. The chooser hides in every case.
		/// </summary>
		[Theory]
		[InlineData("ok", "", "decke,Wand")]
		[InlineData("ok", "WAND", "Innenwand,Aussenwand")]
		[InlineData("double", "", "Boden")]
		[InlineData("cancel", "", "")]
		public void TheChosenDataSetsComeBackOnOkOrDoubleClickAndNoneOnCancel(string how, string filter, string chosen)
		{
			Ui.Run(() =>
			{
				using (FormSelectDataSet form = DataSets())
				{
					ControlTreeView tree = Field<ControlTreeView>(form, "controlTreeViewDataSet");
					// Top nodes come back sorted ignoring case, so Boden, decke, Wand, whatever
					// order they were added in.
					Assert.Equal(new[] { "Boden", "decke", "Wand" }, Names(tree.Nodes));
					Field<ControlTextBox>(form, "controlTextBoxFilter").Text = filter;
					if (how == "double")
					{
						tree.SelectedNode = tree.Nodes[0];
						Ui.Call(typeof(Control), tree, "OnDoubleClick", EventArgs.Empty);
					}
					else
					{
						// Two nodes selected, as a Ctrl+click selects them.
						TreeNode[] nodes = filter.Length > 0 ? tree.Nodes[0].Nodes.Cast<TreeNode>().ToArray() : new[] { tree.Nodes[1], tree.Nodes[2] };
						tree.SelectedNodes.AddRange(nodes);
						Field<Button>(form, how == "ok" ? "controlButtonOk" : "controlButtonCancel").PerformClick();
					}
					Ui.Pump();
					Assert.False(form.Visible);
					Assert.Equal(chosen, string.Join(",", form.SelectedNodes.Select(n => n.Name)));
				}
			});
		}

		/// <summary>
		/// WAND keeps only Wand at the top, with its children staying under it. trich matches only
		/// Estrich, whose parent Boden is hidden, so Estrich moves up to the top level.
		/// </summary>
		[Theory]
		[InlineData("WAND", "Wand")]
		[InlineData("trich", "Estrich")]
		public void TheFilterKeepsNamesHoldingItIgnoringCaseAndLiftsMatchingChildrenOfHiddenNodes(string filter, string shown)
		{
			Ui.Run(() =>
			{
				using (FormSelectDataSet form = DataSets())
				{
					Field<ControlTextBox>(form, "controlTextBoxFilter").Text = filter;
					Assert.Equal(shown, string.Join(",", Names(Field<ControlTreeView>(form, "controlTreeViewDataSet").Nodes)));
					form.Close();
				}
			});
		}

		/// <summary>
		/// AddUnique drops a node equal to one already held. The repeated Boden whose Tag is the
		/// same interned literal x goes, but Tag y and two separately boxed 1s are different
		/// objects, so those nodes stay, leaving six.
		/// </summary>
		[Fact]
		public void DataSetsSortIgnoringCaseAndAreEqualByNameTipAndTextOrSameTag()
		{
			var items = new PropertyDataSetNodeCollection();
			items.AddUnique(new PropertyDataSetNode { Name = "wand" });
			items.AddUnique(new PropertyDataSetNode { Name = "Boden", Tip = "t", Tag = "x" });
			items.AddUnique(new PropertyDataSetNode { Name = "Boden", Tip = "t", Tag = "x" });
			items.AddUnique(new PropertyDataSetNode { Name = "Boden", Tip = "t", Tag = "y" });
			items.AddUnique(new PropertyDataSetNode { Name = "Dach", Tag = 1 });
			items.AddUnique(new PropertyDataSetNode { Name = "Dach", Tag = 1 });
			items.AddUnique(new PropertyDataSetNode { Name = "Wand" });
			items.Sort();
			Assert.Equal(new[] { "boden", "boden", "dach", "dach", "wand", "wand" }, items.Select(n => n.Name.ToLower()));
			Assert.All(items, n => Assert.Same(items, n.ParentCollection));
			Assert.True(items[0] != items[1]);
			Assert.True(new PropertyDataSetNode { Name = "A" } == new PropertyDataSetNode { Name = "A" });
			Assert.False(new PropertyDataSetNode() == null);
			var cellar = new PropertyDataSetNode { Name = "Keller", Tag = new object() };
			items.AddUnique(cellar);
			// The second add is skipped, which is why one Remove leaves no copy.
			items.AddUnique(cellar);
			Assert.True(items.Remove(cellar));
			Assert.DoesNotContain(cellar, items);
		}

		[Fact]
		public void AFontSelectionOutsideTheListFallsBackToTheFirstFont()
		{
			UserControlPropertyOptionFontData data = Fonts();
			// With three fonts, index 3 or -1 falls back to 0, as does shrinking the count below
			// the selection; SetOption far past the count appends, here as the third entry.
			data.SelectedIndex = 2;
			Assert.Equal(2, data.SelectedIndex);
			data.SelectedIndex = 3;
			Assert.Equal(0, data.SelectedIndex);
			data.SelectedIndex = 2;
			data.SelectedIndex = -1;
			Assert.Equal(0, data.SelectedIndex);
			data.SelectedIndex = 2;
			data.OptionCount = 2;
			Assert.Equal(0, data.SelectedIndex);
			data.SetOption(7, "URW Gothic", 7);
			Assert.Equal(new[] { "DejaVu Sans", "DejaVu Serif", "URW Gothic" }, data.OptionList);
		}

		[Fact]
		public void AnImageRowTakesOptionsOnlyWithinItsCountAndFallsBackToTheFirstImage()
		{
			// Unlike the font data, SetOption past the count is ignored here: the count stays 2.
			var data = new UserControlPropertyOptionImageData { OptionCount = 2 };
			data.SetOption(2, new IntPtr(5), "Bild");
			Assert.Equal(2, data.OptionCount);
			data.SetOption(1, new IntPtr(5), "Bild");
			Assert.True(data.OptionChanged);
			Assert.Equal("Bild", data.propertyOptionImageDataList[1].Text);
			data.SelectedIndex = 1;
			Assert.Equal(1, data.SelectedIndex);
			data.SelectedIndex = 2;
			Assert.Equal(0, data.SelectedIndex);
			data.SelectedIndex = 1;
			data.OptionCount = 1;
			Assert.Equal(0, data.SelectedIndex);
		}
	}
}
