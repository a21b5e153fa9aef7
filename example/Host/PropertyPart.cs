using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using cadUIDotNet.Manager;
using cadUIDotNet.Property;
using CutilDotNet.Util;

namespace Host
{
	/// <summary>
	/// property [filter=EXPR] &lt;name&gt;[=&lt;kind&gt;:&lt;value&gt;[:...]]...: the property panel with OK and Cancel, one row per
	/// argument. A name without a kind is a row that only groups; PARENT/NAME puts the row under the row PARENT before it.
	/// Kinds: float:V[:UNIT[:MIN[:MAX]]], integer:V[:MIN[:MAX]], string:V[:LENGTH], boolean:true|false,
	/// option:V:ENTRY,ENTRY...[:edit], button:CAPTION, bitmap:IMAGENAME, font:V:FONT,FONT...[:POS=HEADER,...],
	/// image:INDEX:TEXT,TEXT..., pen:PEN, linetype:LINETYPE. A click on a pen or line type chooses the next one.
	/// </summary>
	public static class PropertyPart
	{
		/// <summary>The host's pen table: the colour of each pen (pen 0 has none).</summary>
		private static readonly Color[] Pens = { Color.Empty, Color.Black, Color.Red, Color.Green, Color.Blue, Color.Orange, Color.Magenta, Color.Cyan };
		private const int LineTypes = 5;

		public static Form Create(string[] args)
		{
			var form = new FormMgrProperty { ShowButtons = true };
			var rows = new Dictionary<string, UserControlElementTreeMgrPropertyItemData>();
			// The CAD program puts its own image into each row, next to the name.
			int info = Image("host_property_info", Color.SteelBlue, "i");
			string filter = null;
			foreach (string arg in args)
			{
				int eq = arg.IndexOf('=');
				string path = eq < 0 ? arg : arg.Substring(0, eq);
				if (path == "filter")
				{
					filter = arg.Substring(eq + 1);
					continue;
				}
				int slash = path.LastIndexOf('/');
				var row = new UserControlElementTreeMgrPropertyItemData { ImageCount = 2 };
				row.GetTextItem(0).Text = path.Substring(slash + 1);
				row.GetImageItem(1).ImageIndex = info;
				row.GetImageItem(1).ToolTipText = "Info";
				if (eq >= 0)
				{
					UserControlPropertyBaseData data = Data(arg.Substring(eq + 1).Split(':'));
					data.ValueChanged += propertyData => Print("ValueChanged Name=" + row.GetTextItem(0).Text + " " + Value(propertyData));
					row.PropertyItemData = data;
				}
				rows[path] = row;
				if (slash > 0 && rows.TryGetValue(path.Substring(0, slash), out UserControlElementTreeMgrPropertyItemData parent))
					parent.Items.Add(row);
				else
					form.Tree.Items.Add(row);
			}
			if (filter != null)
			{
				form.FilterVisible = true;
				form.FilterExpr = filter;
			}
			Program.SubscribeAll(form, (name, a) => Answer(form, filter != null, a));
			return form;
		}

		/// <summary>The property data of one argument: kind, then its value and settings.</summary>
		private static UserControlPropertyBaseData Data(string[] p)
		{
			string At(int i) => i < p.Length ? p[i] : "";
			switch (p[0])
			{
				case "float":
					var floatData = new UserControlPropertyValueFloatData { Unit = At(2) };
					floatData.MaxValue = At(4).Length > 0 ? double.Parse(At(4), CultureInfo.InvariantCulture) : 0;
					floatData.MinValue = At(3).Length > 0 ? double.Parse(At(3), CultureInfo.InvariantCulture) : 0;
					floatData.Value = double.Parse(At(1), CultureInfo.InvariantCulture);
					return floatData;
				case "integer":
					var integerData = new UserControlPropertyValueIntegerData();
					integerData.MaxValue = At(3).Length > 0 ? int.Parse(At(3)) : 0;
					integerData.MinValue = At(2).Length > 0 ? int.Parse(At(2)) : 0;
					integerData.Value = int.Parse(At(1));
					return integerData;
				case "string":
					return new UserControlPropertyValueStringData { Length = At(2).Length > 0 ? long.Parse(At(2)) : 0, Value = At(1) };
				case "boolean":
					return new UserControlPropertyBooleanData { Value = At(1) == "true" };
				case "option":
					var optionData = new UserControlPropertyOptionData { DropDownStyle = At(3) == "edit" ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList };
					string[] entries = At(2).Split(',');
					for (int i = 0; i < entries.Length; i++)
						optionData.SetOption(i, entries[i]);
					optionData.Text = At(1);
					return optionData;
				case "button":
					return new UserControlPropertyButtonData { Value = At(1) };
				case "bitmap":
					Image(At(1), Color.DarkOrange, At(1).Substring(0, 1));
					return new UserControlPropertyBitmapData { BitmapName = At(1) };
				case "font":
					var fontData = new UserControlPropertyOptionFontData();
					string[] fonts = At(2).Split(',');
					for (int i = 0; i < fonts.Length; i++)
						fontData.SetOption(i, fonts[i], i);
					string[] headers = At(3).Length > 0 ? At(3).Split(',') : new string[0];
					for (int i = 0; i < headers.Length; i++)
						fontData.SetHeader(i, int.Parse(headers[i].Split('=')[0]), headers[i].Substring(headers[i].IndexOf('=') + 1));
					fontData.SelectedIndex = Array.IndexOf(fonts, At(1));
					return fontData;
				case "image":
					var imageData = new UserControlPropertyOptionImageData();
					string[] texts = At(2).Split(',');
					imageData.OptionCount = texts.Length;
					for (int i = 0; i < texts.Length; i++)
						using (Bitmap bitmap = Tile(texts[i]))
							imageData.SetOption(i, bitmap.GetHbitmap(), Color.Magenta, texts[i]);
					imageData.SelectedIndex = int.Parse(At(1));
					return imageData;
				case "pen":
					// The CAD program offers its own pen choice; the host takes the next pen of its table.
					var penData = new UserControlPropertyPenData { Pen = int.Parse(At(1)) };
					penData.ValueChanged += d => penData.Pen = (penData.Pen + 1) % Pens.Length;
					return penData;
				case "linetype":
					var lineTypeData = new UserControlPropertyLineTypeData { LineType = int.Parse(At(1)) };
					lineTypeData.ValueChanged += d => lineTypeData.LineType = (lineTypeData.LineType + 1) % LineTypes;
					return lineTypeData;
			}
			throw new ArgumentException("unknown kind: " + p[0]);
		}

		/// <summary>The new value as the CAD program reads it from the data.</summary>
		private static string Value(UserControlPropertyBaseData data)
		{
			switch (data)
			{
				case UserControlPropertyValueBaseData value: return "Value=" + value.ValueAsString + " Valid=" + value.Valid;
				case UserControlPropertyBooleanData boolean: return "Value=" + boolean.Value;
				case UserControlPropertyOptionData option: return "SelectedIndex=" + option.SelectedIndex + " Text=" + option.Text;
				case UserControlPropertyButtonData button: return "Value=" + button.Value;
				case UserControlPropertyOptionFontData font: return "SelectedIndex=" + font.SelectedIndex + " Font=" + font.OptionList[font.SelectedIndex];
				case UserControlPropertyOptionImageData image: return "SelectedIndex=" + image.SelectedIndex;
				case UserControlPropertyPenData pen: return "Pen=" + pen.Pen;
				case UserControlPropertyLineTypeData lineType: return "LineType=" + lineType.LineType;
			}
			return "";
		}

		/// <summary>
		/// What the CAD program does with the panel's calls: it takes OK and Cancel (and reads the filter on OK), gives the
		/// colour of a pen from its pen table and draws the bitmap of a line type.
		/// </summary>
		private static void Answer(FormMgrProperty form, bool filter, DotNetCallbackArgs args)
		{
			if (args is UserControlPropertyPenData.GetColorFromPenCallbackEventArgs penArgs && penArgs.Pen >= 0 && penArgs.Pen < Pens.Length)
			{
				penArgs.Color = Pens[penArgs.Pen];
				penArgs.Handled = true;
				Print("GetColorFromPen Pen=" + penArgs.Pen + " Color=" + (penArgs.Color.IsEmpty ? "none" : penArgs.Color.Name));
			}
			if (args is UserControlPropertyLineTypeData.GetBitmapFromLineTypeCallbackEventArgs lineTypeArgs)
			{
				lineTypeArgs.Bitmap = LineType(lineTypeArgs.LineType);
				lineTypeArgs.Handled = true;
				Print("GetBitmapFromLineType LineType=" + lineTypeArgs.LineType);
			}
			if (!(args is UserControlElementTreeMgrProperty.ButtonPressedEventArgs pressed))
				return;
			if (pressed.Button == 0 && filter)
				Print("Filter FilterExpr=" + form.FilterExpr);
			args.Handled = true;
		}

		private static void Print(string line)
		{
			Console.WriteLine(line);
			Console.Out.Flush();
		}

		/// <summary>The bitmap of a line type: line type 0 is solid, each further one has longer dashes.</summary>
		private static Bitmap LineType(int lineType)
		{
			var bitmap = new Bitmap(80, 9);
			using (Graphics g = Graphics.FromImage(bitmap))
			using (var pen = new Pen(Color.Black, 2))
			{
				if (lineType > 0)
					pen.DashPattern = new float[] { 2 * lineType, 2 };
				g.DrawLine(pen, 0, 4, bitmap.Width, 4);
			}
			return bitmap;
		}

		/// <summary>A 32x32 tile with the text's first letter on magenta (drawn transparent).</summary>
		private static Bitmap Tile(string text)
		{
			var bitmap = new Bitmap(32, 32);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.Magenta);
				g.FillEllipse(Brushes.SteelBlue, 2, 2, 28, 28);
				using (var font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold))
					g.DrawString(text.Substring(0, Math.Min(1, text.Length)), font, Brushes.White, 8, 6);
			}
			return bitmap;
		}

		/// <summary>A 16x16 image with a letter, put into the shared image list under the name.</summary>
		private static int Image(string name, Color color, string letter)
		{
			using (var bitmap = new Bitmap(16, 16))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Color.Magenta);
					using (var brush = new SolidBrush(color))
						g.FillRectangle(brush, 1, 1, 14, 14);
					using (var font = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold))
						g.DrawString(letter, font, Brushes.White, 3, 1);
				}
				return utilUIDotNet.utilUI.ResourceImageList.AddBitmap(name, bitmap, Color.Magenta, false);
			}
		}
	}
}
