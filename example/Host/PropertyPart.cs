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
	/// option:V:ENTRY,ENTRY...[:edit], button:CAPTION, bitmap:IMAGENAME.
	/// </summary>
	public static class PropertyPart
	{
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
			}
			return "";
		}

		/// <summary>What the CAD program does with the panel's calls: it takes OK and Cancel (and reads the filter on OK).</summary>
		private static void Answer(FormMgrProperty form, bool filter, DotNetCallbackArgs args)
		{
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
