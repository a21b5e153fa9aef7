using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CutilDotNet.Util;

namespace Host
{
	/// <summary>
	/// Does the CAD program's part for one form of cadUIDotNet: Host.exe &lt;part&gt; [arguments].
	/// Every callback is printed as one line: the event name, then each parameter as name=value.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static int Main(string[] args)
		{
			Console.Out.Flush();
			if (args.Length == 0)
				return Usage();
			Application.EnableVisualStyles();
			string[] rest = args.Skip(1).ToArray();
			Form form;
			switch (args[0].ToLowerInvariant())
			{
				case "welcome": form = WelcomePart.Create(rest); break;
				case "inputassistant": form = InputAssistantPart.Create(rest); break;
				case "storey": form = StoreyPart.Create(rest); break;
				case "customize": form = CustomizePart.Create(rest); break;
				case "layer": form = LayerPart.Create(rest); break;
				case "classify": form = ClassifyPart.Create(rest); break;
				case "property": form = PropertyPart.Create(rest); break;
				case "objectdetail": form = ObjectDetailPart.Create(rest); break;
				case "dataset": form = DataSetPart.Create(rest); break;
				case "extassembly": form = ExtAssemblyPart.Create(rest); break;
				case "library": form = LibraryPart.Create(rest); break;
				default: return Usage();
			}
			if (form != null)
				Application.Run(form);
			return 0;
		}

		private static int Usage()
		{
			Console.Error.WriteLine("usage: Host.exe <part> [arguments]; parts: welcome, inputassistant, storey, customize, layer, classify, property, objectdetail, dataset, extassembly, library (see README.md)");
			return 2;
		}

		/// <summary>Prints one callback line.</summary>
		public static void Print(string name, DotNetCallbackArgs args)
		{
			string line = name;
			if (args != null)
				foreach (DotNetCallbackArgsParam p in args.Params)
					line += " " + p;
			Console.WriteLine(line);
			Console.Out.Flush();
		}

		/// <summary>
		/// Subscribes every callback event of the object: each call is printed, then handed to the answer
		/// (if any), as the CAD program would answer it.
		/// </summary>
		public static void SubscribeAll(object source, Action<string, DotNetCallbackArgs> answer = null)
		{
			foreach (EventInfo ev in source.GetType().GetEvents().Where(e => e.EventHandlerType == typeof(DotNetCallbackEventHandler)))
			{
				string name = ev.Name;
				ev.AddEventHandler(source, new DotNetCallbackEventHandler((sender, a) =>
				{
					Print(name, a);
					answer?.Invoke(name, a);
				}));
			}
		}

		/// <summary>Reads arguments of the form key=value; a bare word is kept under its position ("0", "1", ...).</summary>
		public static Dictionary<string, string> Options(string[] args)
		{
			var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			for (int i = 0; i < args.Length; i++)
			{
				int eq = args[i].IndexOf('=');
				if (eq > 0)
					options[args[i].Substring(0, eq)] = args[i].Substring(eq + 1);
				else
					options[i.ToString()] = args[i];
			}
			return options;
		}

		public static string Get(this Dictionary<string, string> options, string key, string fallback)
		{
			return options.TryGetValue(key, out string value) ? value : fallback;
		}
	}
}
