/*
 * Exercises the property panel's editors and the value rules of its data objects under a German
 * culture, so decimals are typed and shown with a comma. Panel nests rows by slash-separated path,
 * records ValueChanged under each row's shown name, keeps every callback in Calls and marks only
 * ButtonPressed ones handled. Type opens a row's edit box by clicking it and sets its text, and
 * Key sends a key through the protected OnKeyDown. Float and Integer set bounds before the value.
 * The tests from ZeroIsNoBound on use data objects alone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using cadUIDotNet.Manager;
using cadUIDotNet.Property;
using CutilDotNet.Util;
using utilUIDotNet.UserControls;
using Xunit;

namespace cadUIDotNet.Tests
{
	public class PropertyTests
	{
		/// <summary>
		/// The property panel as the CAD program fills it: one row per property (PARENT/NAME nests), each data's
		/// ValueChanged and every callback recorded, OK and Cancel answered.
		/// </summary>
		private sealed class Panel : IDisposable
		{
			public readonly FormMgrProperty Form = new FormMgrProperty { ShowButtons = true };
			public readonly List<string> Changes = new List<string>();
			public readonly List<ElementCallbackArgs> Calls = new List<ElementCallbackArgs>();
			public readonly Dictionary<string, UserControlElementTreeMgrPropertyItemData> Rows = new Dictionary<string, UserControlElementTreeMgrPropertyItemData>();

			public Panel(params (string Name, UserControlPropertyBaseData Data)[] rows)
			{
				// Set on the current thread, so 7,5 reads as seven and a half and floats show with
				// a comma.
				Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
				foreach (var (path, data) in rows)
				{
					var row = new UserControlElementTreeMgrPropertyItemData();
					// Wand/Höhe gives slash 4 and the shown name Höhe; a path without a slash
					// gives -1, so the whole path is the name.
					int slash = path.LastIndexOf('/');
					row.GetTextItem(0).Text = path.Substring(slash + 1);
					if (data != null)
					{
						data.ValueChanged += d => Changes.Add(row.GetTextItem(0).Text);
						row.PropertyItemData = data;
					}
					Rows[path] = row;
					// A nested path's parent must appear earlier in rows, or the dictionary lookup
					// throws.
					if (slash > 0)
						Rows[path.Substring(0, slash)].Items.Add(row);
					else
						Form.Tree.Items.Add(row);
				}
				Form.ElementCallback += (sender, args) =>
				{
					Calls.Add((ElementCallbackArgs)args);
					args.Handled = args is UserControlElementTreeMgrProperty.ButtonPressedEventArgs;
				};
				Form.Show();
				Ui.Pump();
			}

			/// <summary>
			/// The editor of the row's data; RowControl gives the row's own control, which is what
			/// expands a group or ends an edit when clicked.
			/// </summary>
			public UserControlElementItem Control(string path) => Rows[path].PropertyItemData.Control;

			public void Dispose()
			{
				Form.Close();
				Form.Dispose();
			}
		}

		private static void Key(Control control, Keys key)
		{
			Ui.Call(typeof(Control), control, "OnKeyDown", new KeyEventArgs(key));
			Ui.Pump();
		}

		/// <summary>Clicks the value, types the text into the edit box that opened.</summary>
		private static void Type(Panel panel, string path, string text)
		{
			UserControlElementItem control = panel.Control(path);
			Ui.Click(control);
			TextBox textBox = control.Controls.OfType<TextBox>().Single();
			Assert.True(textBox.Visible);
			textBox.Text = text;
		}

		private static UserControlElementItem RowControl(Panel panel, string path) => panel.Rows[path].Control;

		/// <summary>
		/// Max goes before min, and both go before the value. A min is accepted only below the max,
		/// unless the max is 0, and the value is then checked against both bounds.
		/// </summary>
		private static UserControlPropertyValueFloatData Float(double value, string unit = "", double min = 0, double max = 0)
		{
			var data = new UserControlPropertyValueFloatData { Unit = unit, MaxValue = max };
			data.MinValue = min;
			data.Value = value;
			return data;
		}

		private static UserControlPropertyValueIntegerData Integer(int value, int min = 0, int max = 0)
		{
			var data = new UserControlPropertyValueIntegerData { MaxValue = max };
			data.MinValue = min;
			data.Value = value;
			return data;
		}

		/// <summary>
		/// Float 2,5 in 0 to 10 takes 7,5 but keeps 2,5 for 12. Integer 3 in 1 to 9 takes 8 but
		/// keeps 3 for 42. A string of length 8 takes Mauer but not the nine characters of Wand
		/// lang. A rejected edit raises no change and leaves Valid false, and the editor closes
		/// either way.
		/// </summary>
		[Theory]
		[InlineData("float", "7,5", true, "7,5", true)]
		[InlineData("float", "12", false, "2,5", false)]
		[InlineData("integer", "8", false, "8", true)]
		[InlineData("integer", "42", true, "3", false)]
		[InlineData("string", "Mauer", true, "Mauer", true)]
		[InlineData("string", "Wand lang", false, "Wand", false)]
		public void AnEditedValueIsTakenOnEnterOrLeavingWithinItsRule(string kind, string typed, bool enter, string shown, bool taken)
		{
			Ui.Run(() =>
			{
				UserControlPropertyValueBaseData data = kind == "float" ? Float(2.5, "m", 0, 10) : kind == "integer" ? (UserControlPropertyValueBaseData)Integer(3, 1, 9) : new UserControlPropertyValueStringData { Length = 8, Value = "Wand" };
				using (var panel = new Panel(("Wert", data), ("Anderer", Integer(1))))
				{
					Type(panel, "Wert", typed);
					if (enter)
						Key(panel.Control("Wert").Controls.OfType<TextBox>().Single(), Keys.Return);
					else
						Ui.Click(RowControl(panel, "Anderer"));
					Assert.False(data.Editing);
					Assert.Equal(shown, data.ValueAsString);
					Assert.Equal(taken, data.Valid);
					Assert.Equal(taken ? new[] { "Wert" } : new string[0], panel.Changes);
				}
			});
		}

		[Fact]
		public void TheActiveRowsValueCanBeEditedAgain()
		{
			Ui.Run(() =>
			{
				UserControlPropertyValueFloatData data = Float(2.5, "m", 0, 10);
				using (var panel = new Panel(("Länge", data)))
				{
					// The row stays active after the first Return, so the second click must open
					// its edit box again.
					foreach (string typed in new[] { "7,5", "8,5" })
					{
						Type(panel, "Länge", typed);
						Key(panel.Control("Länge").Controls.OfType<TextBox>().Single(), Keys.Return);
					}
					Assert.Equal("8,5", data.ValueAsString);
					Assert.Equal(new[] { "Länge", "Länge" }, panel.Changes);
				}
			});
		}

		[Fact]
		public void ClickingTogglesTheSwitchPicksTheOptionAndPressesTheButton()
		{
			Ui.Run(() =>
			{
				var switchData = new UserControlPropertyBooleanData { Value = true };
				var optionData = new UserControlPropertyOptionData();
				foreach (string entry in new[] { "Holz", "Beton", "Stahl" })
					optionData.SetOption(optionData.OptionCount, entry);
				optionData.Text = "Beton";
				var buttonData = new UserControlPropertyButtonData { Value = "Bearbeiten" };
				using (var panel = new Panel(("Sichtbar", switchData), ("Material", optionData), ("Aktion", buttonData)))
				{
					Ui.Click(panel.Control("Sichtbar"));
					Assert.False(switchData.Value);

					Ui.Click(panel.Control("Material"));
					ComboBox comboBox = panel.Control("Material").Controls.OfType<ComboBox>().Single();
					Assert.True(comboBox.Visible);
					Assert.Equal(new[] { "Holz", "Beton", "Stahl" }, comboBox.Items.Cast<string>());
					comboBox.SelectedIndex = 2;
					// SelectionChangeCommitted is declared on ComboBox, so the lookup starts
					// there; this commit is what closes the list and sets both index and text.
					Ui.Call(typeof(ComboBox), comboBox, "OnSelectionChangeCommitted", EventArgs.Empty);
					Ui.Pump();
					Assert.False(comboBox.Visible);
					Assert.Equal(2, optionData.SelectedIndex);
					Assert.Equal("Stahl", optionData.Text);

					Ui.Click(panel.Control("Aktion"));
					// A switch toggle, an option commit and a button press each raise one
					// ValueChanged, in click order.
					Assert.Equal(new[] { "Sichtbar", "Material", "Aktion" }, panel.Changes);
				}
			});
		}

		[Fact]
		public void ABitmapItemShowsItsNamedImageOrTheImageOfAHandle()
		{
			Ui.Run(() =>
			{
				IntPtr handle;
				using (var bitmap = new Bitmap(16, 16))
				{
					using (Graphics g = Graphics.FromImage(bitmap))
						g.Clear(Color.FromArgb(255, 0, 128, 0));
					// The opaque green is read back from the centre of both rows, one drawn from
					// the named list entry and one from the handle.
					utilUIDotNet.utilUI.ResourceImageList.AddBitmap("test_property_bitmap", bitmap, Color.Magenta, false);
					// The GDI handle outlives the Bitmap's disposal and is released at the end
					// with DeleteObject.
					handle = bitmap.GetHbitmap();
				}
				var data = new UserControlPropertyBitmapData { BitmapName = "test_property_bitmap" };
				var handleData = new UserControlPropertyBitmapData { BitmapWithoutList = handle };
				using (var panel = new Panel(("Bild", data), ("Handle", handleData)))
				{
					foreach (UserControlElementItem control in new[] { panel.Control("Bild"), panel.Control("Handle") })
						using (var shown = new Bitmap(control.Width, control.Height))
						{
							control.DrawToBitmap(shown, new Rectangle(Point.Empty, control.Size));
							Assert.Equal(Color.FromArgb(255, 0, 128, 0).ToArgb(), shown.GetPixel(control.Width / 2, control.Height / 2).ToArgb());
						}
					// A reset index is looked up again by the name, unless the host holds updates back.
					int index = data.ImageIndex;
					data.AlreadyUpdating = false;
					data.ImageIndex = -1;
					Assert.Equal(index, data.ImageIndex);
					data.AlreadyUpdating = true;
					data.AlreadyUpdating = true;
					data.ImageIndex = -1;
					Assert.Equal(-1, data.ImageIndex);
					// The image made from the handle is released when the next update makes it again.
					FieldInfo image = typeof(UserControlPropertyBitmap).GetField("propertyImage", BindingFlags.Instance | BindingFlags.NonPublic);
					var first = (Image)image.GetValue(panel.Control("Handle"));
					handleData.Update();
					Assert.NotSame(first, image.GetValue(panel.Control("Handle")));
					// A disposed System.Drawing image throws ArgumentException on Width, which is
					// how the release shows.
					Assert.Throws<ArgumentException>(() => first.Width);
				}
				API.DeleteObject(handle);
			});
		}

		[Fact]
		public void ClickingARowNameExpandsAndCollapsesItsChildren()
		{
			Ui.Run(() =>
			{
				// Wand has no data, so its two float rows get a control only after it expands;
				// before that they have none at all.
				using (var panel = new Panel(("Wand", null), ("Wand/Höhe", Float(2.75, "m")), ("Wand/Dicke", Float(0.24, "m"))))
				{
					Assert.Null(panel.Rows["Wand/Höhe"].Control);
					Ui.Click(RowControl(panel, "Wand"));
					Assert.True(RowControl(panel, "Wand/Dicke").Visible);
					Assert.True(panel.Control("Wand/Dicke").Visible);
					Assert.True(RowControl(panel, "Wand/Dicke").Top > RowControl(panel, "Wand/Höhe").Top);
					Ui.Click(RowControl(panel, "Wand"));
					Assert.False(panel.Rows["Wand"].Expanded);
					Assert.Null(panel.Rows["Wand/Höhe"].Control);
				}
			});
		}

		/// <summary>
		/// OK sends button 0 and commits the open edit, so 4 shows as 4,0; Abbrechen sends 1, and
		/// the value is not checked.
		/// </summary>
		[Theory]
		[InlineData("OK", 0)]
		[InlineData("Abbrechen", 1)]
		public void OkCommitsTheOpenEditAndEachButtonTellsTheHost(string button, short number)
		{
			Ui.Run(() =>
			{
				UserControlPropertyValueFloatData data = Float(2.5);
				using (var panel = new Panel(("Länge", data)))
				{
					Type(panel, "Länge", "4");
					ControlButtonOf(panel.Form, button).PerformClick();
					Ui.Pump();
					var pressed = (UserControlElementTreeMgrProperty.ButtonPressedEventArgs)panel.Calls.Last();
					Assert.Equal(number, pressed.Button);
					Assert.Equal("Button=" + number, pressed.Params.Last().ToString());
					if (number == 0)
						Assert.Equal("4,0", data.ValueAsString);
				}
			});
		}

		private static Button ControlButtonOf(Control parent, string text)
		{
			// Depth-first through nested controls, returning the first button with the text in
			// control order, or null when none matches.
			foreach (Control control in parent.Controls)
			{
				if (control is Button button && button.Text == text)
					return button;
				Button inner = ControlButtonOf(control, text);
				if (inner != null)
					return inner;
			}
			return null;
		}

		[Fact]
		public void ClickingARowImageTellsTheHostWhichImageOfWhichRow()
		{
			Ui.Run(() =>
			{
				using (var panel = new Panel(("Länge", Float(2.5))))
				{
					UserControlElementTreeMgrPropertyItemData row = panel.Rows["Länge"];
					row.ImageCount = 2;
					row.GetImageItem(1).ImageIndex = utilUIDotNet.utilUI.ResourceImageList.AddResource("test_property_info", Color.Magenta);
					Ui.Pump();
					// The click lands four pixels inside the second image's box, and exactly one
					// image-click callback must name this row and index 1.
					Ui.Call(typeof(Control), row.Control, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, row.GetImageItem(1).Left + 4, row.GetImageItem(1).Top + 4, 0));
					var click = (UserControlElementTreeMgrPropertyItem.PropertyImageItemClickedEventArgs)panel.Calls.Single(c => c is UserControlElementTreeMgrPropertyItem.PropertyImageItemClickedEventArgs);
					Assert.Same(row, click.ItemData);
					Assert.Equal(1, click.Index);
				}
			});
		}

		[Fact]
		public void TheFilterBarShowsWithTheExpressionOnlyWhenTheHostAsks()
		{
			Ui.Run(() =>
			{
				using (var panel = new Panel(("Länge", Float(2.5))))
				{
					UserControlDataFilter filter = panel.Form.UserControlDataFilter;
					// The expression is refused while the bar is hidden and reads back empty. Once
					// the host makes the bar visible, the same text is kept and the bar sits above
					// the tree.
					panel.Form.FilterExpr = "ab";
					Assert.False(filter.Visible);
					Assert.Equal("", panel.Form.FilterExpr);
					panel.Form.FilterVisible = true;
					panel.Form.FilterExpr = "ab";
					Assert.True(filter.Visible);
					Assert.Equal("ab", panel.Form.FilterExpr);
					Assert.True(filter.Bottom <= panel.Form.Tree.Top);
				}
			});
		}

		/// <summary>
		/// With both bounds 0, any integer is taken, while min 5 with max 0 still refuses 3. For
		/// floats, max 10 is inclusive while 10,5 is refused, and min 1 refuses 0,5. A refused
		/// value keeps the 6 set by the helper and clears Valid.
		/// </summary>
		[Theory]
		[InlineData("integer", 0, 0, -5, true)]
		[InlineData("integer", 5, 0, 7, true)]
		[InlineData("integer", 5, 0, 3, false)]
		[InlineData("float", 0, 10, 10, true)]
		[InlineData("float", 0, 10, 10.5, false)]
		[InlineData("float", 1, 0, 0.5, false)]
		public void ZeroIsNoBoundAndARejectedValueKeepsTheOldOne(string kind, double min, double max, double value, bool taken)
		{
			if (kind == "integer")
			{
				UserControlPropertyValueIntegerData data = Integer(6, (int)min, (int)max);
				data.Value = (int)value;
				Assert.Equal(taken ? (int)value : 6, data.Value);
				Assert.Equal(taken, data.Valid);
			}
			else
			{
				UserControlPropertyValueFloatData data = Float(6, "", min, max);
				data.Value = value;
				Assert.Equal(taken ? value : 6, data.Value);
				Assert.Equal(taken, data.Valid);
			}
		}

		[Fact]
		public void ABoundIsTakenOnlyWhenMinStaysBelowMax()
		{
			// Min 10 is not below max 10, so it stays 0; then min 5 is taken and max 4, not above
			// 5, is refused, leaving 10.
			var integerData = new UserControlPropertyValueIntegerData { MaxValue = 10, MinValue = 10 };
			Assert.Equal(0, integerData.MinValue);
			integerData.MinValue = 5;
			integerData.MaxValue = 4;
			Assert.Equal(10, integerData.MaxValue);
			var floatData = new UserControlPropertyValueFloatData { MaxValue = 10, MinValue = 10 };
			Assert.Equal(0, floatData.MinValue);
			floatData.MinValue = 5;
			floatData.MaxValue = 4;
			Assert.Equal(10, floatData.MaxValue);
		}

		/// <summary>
		/// FloatingLength caps the decimals with rounding, and FillingZeros pads with zeros. So
		/// 1,23456 rounds to 1,235, 2 pads to 2,0, 3,1 with two zeros becomes 3,10, and the tie
		/// 0,125 rounds to 0,12, the even digit.
		/// </summary>
		[Theory]
		[InlineData(2, 3, 1, "2,0")]
		[InlineData(2.5, 3, 1, "2,5")]
		[InlineData(1.23456, 3, 1, "1,235")]
		[InlineData(0.125, 2, 1, "0,12")]
		[InlineData(3.1, 3, 2, "3,10")]
		[InlineData(3, 3, 0, "3")]
		public void AFloatShowsRoundedAndPaddedWithZeros(double value, int floatingLength, int fillingZeros, string shown)
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
				var data = new UserControlPropertyValueFloatData { FloatingLength = floatingLength, FillingZeros = fillingZeros, Value = value };
				Assert.Equal(shown, data.ValueAsString);
				data.InputStyle = InputStyles.TextOnly;
				data.ValueAsString = "x";
				Assert.Equal("", data.ValueAsString);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Theory]
		[InlineData(3, "abc", true)]
		[InlineData(3, "abcd", false)]
		[InlineData(0, "eine lange Bezeichnung", true)]
		[InlineData(3, null, false)]
		public void AStringIsTakenOnlyWithinItsLength(long length, string value, bool taken)
		{
			// Length 3 takes abc but refuses abcd, Length 0 sets no limit, and null is refused; a
			// refused string keeps alt and clears Valid.
			var data = new UserControlPropertyValueStringData { Length = length, Value = "alt" };
			data.ValueAsString = value;
			Assert.Equal(taken ? value : "alt", data.Value);
			Assert.Equal(taken, data.Valid);
		}

		/// <summary>
		/// Each case starts from A, B, C with C selected and OptionChanged cleared. An index
		/// outside the list gives -1 and empty text. A text in the list finds its index, while one
		/// not in it gives -1 and keeps the text. Shrinking the count past the selection falls to
		/// 0, or to -1 when nothing is left.
		/// </summary>
		[Theory]
		[InlineData("index", "1", 1, "B")]
		[InlineData("index", "5", -1, "")]
		[InlineData("text", "C", 2, "C")]
		[InlineData("text", "X", -1, "X")]
		[InlineData("count", "1", 0, "A")]
		[InlineData("count", "0", -1, "")]
		[InlineData("again", "X", -1, "X")]
		[InlineData("set", "7", 2, "Z")]
		public void AnOptionKeepsIndexAndTextTogether(string change, string value, int index, string text)
		{
			var data = new UserControlPropertyOptionData();
			foreach (string entry in new[] { "A", "B", "C" })
				data.SetOption(data.OptionCount, entry);
			data.SelectedIndex = 2;
			data.OptionChanged = false;
			switch (change)
			{
				case "index": data.SelectedIndex = int.Parse(value); break;
				case "text": data.SelectedIndex = -1; data.Text = value; break;
				case "count": data.OptionCount = int.Parse(value); break;
				case "again": data.Text = value; data.SelectedIndex = 0; data.Text = value; break;
				// SetOption at 7 with two options appends and returns the index it used, 2.
				case "set": data.OptionCount = 2; Assert.Equal(2, data.SetOption(int.Parse(value), "Z")); data.SelectedIndex = 2; break;
			}
			Assert.Equal(index, data.SelectedIndex);
			Assert.Equal(text, data.Text);
			// Only the two count changes set OptionChanged; selection and text changes leave it
			// cleared.
			Assert.Equal(change == "count" || change == "set", data.OptionChanged);
		}
	}
}
