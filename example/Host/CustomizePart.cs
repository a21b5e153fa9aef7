using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using cadUIDotNet.Dialogs.Customize;
using CutilDotNet.Translation;
using CutilDotNet.Util;
using ToolbarPage = cadUIDotNet.Dialogs.Customize.UserControlCustomizePageToolbar;

namespace Host
{
	/// <summary>
	/// customize [page=0|1] ["menu:NAME=COMMAND[:KEY[;KEY...][:DESCRIPTION]],..."]... ["toolbar|tool|own:NAME=COMMAND,..."]...
	/// The customize dialog with the accelerator page and the toolbar page. A command is one command in
	/// every menu and toolbar that names it; keys are written as the page writes them (Ctrl+Alt+Shift+KEY).
	/// </summary>
	public static class CustomizePart
	{
		private class Command { public int Id; public string Name, Description; public IntPtr Symbol; }

		private static readonly List<Command> commands = new List<Command>();
		private static readonly List<KeyValuePair<string, List<Command>>> menus = new List<KeyValuePair<string, List<Command>>>();
		private static readonly List<KeyValuePair<string, List<Command>>> toolbars = new List<KeyValuePair<string, List<Command>>>();
		// The palette each toolbar is loaded in, -1 when it is not loaded.
		private static readonly List<int> palettes = new List<int>();
		private static Dictionary<int, string[]> original = new Dictionary<int, string[]>();
		private static Dictionary<int, string[]> keys = new Dictionary<int, string[]>();

		public static Form Create(string[] args)
		{
			var form = new FormCustomizeTabControl();
			var accel = new UserControlCustomizePageAccelerator();
			var toolbar = new ToolbarPage();
			foreach (string arg in args)
			{
				int colon = arg.IndexOf(':'), eq = arg.IndexOf('=');
				if (colon < 0 || eq < colon)
					continue;
				var list = arg.Substring(eq + 1).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(c => Find(c.Split(':'))).ToList();
				var entry = new KeyValuePair<string, List<Command>>(arg.Substring(0, eq), list);
				(arg.StartsWith("menu:") ? menus : toolbars).Add(entry);
			}
			original = new Dictionary<int, string[]>(keys);
			Fill(accel);
			palettes.AddRange(Enumerable.Range(0, toolbars.Count));
			AddToolbars(toolbar);
			Program.SubscribeAll(form, (name, a) => Application.ExitThread());
			Program.SubscribeAll(accel, (name, a) => Answer(accel, a));
			Program.SubscribeAll(toolbar, (name, a) => Answer(toolbar, a));
			form.AddPage(accel, accel.Text);
			form.AddPage(toolbar, "CAD#9180#Werkzeugleisten");
			form.TabPageVisible = int.Parse(Program.Options(args).Get("page", "0"));
			return form;
		}

		private static string Name(string key) => key.Substring(key.IndexOf(':') + 1);

		private static ToolbarPage.ToolbarType Type(string key)
		{
			string kind = key.Substring(0, key.IndexOf(':'));
			return kind == "own" ? ToolbarPage.ToolbarType.User : kind == "tool" ? ToolbarPage.ToolbarType.Tool : ToolbarPage.ToolbarType.System;
		}

		/// <summary>Hands every toolbar with its commands to the page; its id is its position.</summary>
		private static void AddToolbars(ToolbarPage toolbar)
		{
			for (int i = 0; i < toolbars.Count; i++)
			{
				int index = toolbar.AddToolbar(i, palettes[i], Name(toolbars[i].Key), "", Type(toolbars[i].Key), true, false);
				FillToolbar(toolbar, index);
			}
			toolbar.UpdateControls();
		}

		private static int FreePalette() => Enumerable.Range(0, palettes.Count + 1).First(p => !palettes.Contains(p));

		/// <summary>The command of that name, made on first use with the keys and description given.</summary>
		private static Command Find(string[] parts)
		{
			Command command = commands.FirstOrDefault(c => c.Name == parts[0]);
			if (command == null)
			{
				command = new Command { Id = commands.Count + 1, Name = parts[0], Description = parts.Length > 2 ? parts[2] : "", Symbol = Icon(parts[0]) };
				commands.Add(command);
			}
			if (parts.Length > 1 && parts[1].Length > 0)
				keys[command.Id] = parts[1].Split(';');
			return command;
		}

		/// <summary>A 16x16 icon with the command's first letter, handed over as a bitmap handle as the CAD program does.</summary>
		private static IntPtr Icon(string name)
		{
			using (var bitmap = new Bitmap(16, 16))
			using (var font = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.FromArgb(255, 60 + name.Length * 23 % 160, 90, 160));
				TextRenderer.DrawText(g, name.Substring(0, 1), font, new Rectangle(0, 0, 16, 16), Color.White,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
				return bitmap.GetHbitmap();
			}
		}

		/// <summary>Hands the menus, their commands and the keys to the page, then the all-commands menu.</summary>
		private static void Fill(UserControlCustomizePageAccelerator accel)
		{
			foreach (var menu in menus)
			{
				int parent = accel.AddMenu(Name(menu.Key), -1, true, true);
				foreach (Command command in menu.Value)
				{
					int index = accel.AddCommand(command.Name, command.Description, command.Symbol, command.Id, parent, 0);
					if (keys.TryGetValue(command.Id, out string[] list))
						foreach (string key in list)
							accel.AddAcceleratorKey(key, index, parent);
				}
			}
			accel.AddMenu(TrtMsg.Get(TrtMsg.Group.CAD, 10290, "Alle Befehle"), -1, true, true);
		}

		private static void FillToolbar(ToolbarPage toolbar, int index)
		{
			toolbar.RemoveToolbarItems(index);
			foreach (Command command in toolbars[index].Value)
				toolbar.AddToolbarItem(index, command.Name, command.Description, command.Symbol);
		}

		/// <summary>The keys as the page has them now: the host's table with the page's changes.</summary>
		private static Dictionary<int, string[]> Current(UserControlCustomizePageAccelerator accel, bool print)
		{
			var current = new Dictionary<int, string[]>(keys);
			accel.GetChangedCommands(out List<int> items, out List<string> changed);
			for (int i = 0; i < items.Count; i++)
			{
				UserControlCustomizePageAccelerator.CommandItem item = accel.ChangedItems[items[i]];
				current[item.Command] = changed[i].Split(new[] { accel.Separator }, StringSplitOptions.RemoveEmptyEntries);
				if (print)
					Console.WriteLine("GetChangedCommands Command=" + item.Command + " Name=" + item.Name + " Keys=" + changed[i]);
			}
			return current;
		}

		private static void Refill(UserControlCustomizePageAccelerator accel)
		{
			accel.Clear();
			Fill(accel);
		}

		/// <summary>What the CAD program does with the accelerator page's calls.</summary>
		private static void Answer(UserControlCustomizePageAccelerator accel, DotNetCallbackArgs args)
		{
			var param = args.GetParamByName("ArgsID") as DotNetCallbackArgsParamInt32;
			string file = (args.GetParamByName("FileName") as DotNetCallbackArgsParamString)?.Value;
			switch (param.Value)
			{
				case 0:
					string key = (args.GetParamByName("Key") as DotNetCallbackArgsParamString).Value;
					accel.AcceleratorByUser(key.Replace("Ctrl+", "Strg+").Replace("Shift+", "Umschalt+"));
					break;
				case 1:
					keys = new Dictionary<int, string[]>(original);
					Refill(accel);
					break;
				case 2:
					keys = Current(accel, true);
					break;
				case 3:
					File.WriteAllLines(file, Current(accel, false).Select(k => commands.First(c => c.Id == k.Key).Name + "=" + string.Join(accel.Separator, k.Value)));
					break;
				case 4:
					keys = new Dictionary<int, string[]>();
					foreach (string line in File.ReadAllLines(file).Where(l => l.Contains("=")))
					{
						Command command = commands.FirstOrDefault(c => c.Name == line.Substring(0, line.IndexOf('=')));
						if (command != null)
							keys[command.Id] = line.Substring(line.IndexOf('=') + 1).Split(new[] { accel.Separator }, StringSplitOptions.RemoveEmptyEntries);
					}
					Refill(accel);
					break;
			}
		}

		/// <summary>What the CAD program does with the toolbar page's calls.</summary>
		private static void Answer(ToolbarPage toolbar, DotNetCallbackArgs args)
		{
			switch ((args.GetParamByName("ArgsID") as DotNetCallbackArgsParamInt32).Value)
			{
				case ToolbarPage.ArgsID.Apply:
					args.Handled = true;
					break;
				case ToolbarPage.ArgsID.ToolbarSelected:
					FillToolbar(toolbar, (args.GetParamByName("Index") as DotNetCallbackArgsParamInt32).Value);
					args.Handled = true;
					break;
				case ToolbarPage.ArgsID.ToolbarNew:
					// A negative id makes UpdateToolbar add an own toolbar, loaded in the palette given.
					string name = "Werkzeugleiste " + (toolbars.Count(t => Type(t.Key) == ToolbarPage.ToolbarType.User) + 1);
					toolbars.Add(new KeyValuePair<string, List<Command>>("own:" + name, new List<Command>()));
					palettes.Add(FreePalette());
					toolbar.UpdateToolbar(-1, palettes.Last(), name, "", ToolbarPage.ToolbarType.User, true, false);
					break;
				case ToolbarPage.ArgsID.ToolbarChanged:
					int id = (args.GetParamByName("Id") as DotNetCallbackArgsParamInt32).Value;
					int index = id >= 0 ? id : palettes.IndexOf((args.GetParamByName("Palette") as DotNetCallbackArgsParamInt32).Value);
					palettes[index] = (args.GetParamByName("IsChecked") as DotNetCallbackArgsParamBool).Value ? FreePalette() : -1;
					if (id >= 0)
						toolbar.UpdateToolbar(id, palettes[index], Name(toolbars[index].Key), "", Type(toolbars[index].Key), true, false);
					else
					{
						// A toolbar added with a negative id can't be updated: the page gets every toolbar again, each with its id.
						toolbar.Clear();
						AddToolbars(toolbar);
					}
					break;
			}
		}
	}
}
