using System.Collections.Generic;
using System.Windows.Forms;
using cadUIDotNet.Manager;
using CutilDotNet.Util;

namespace Host
{
	/// <summary>
	/// objectdetail &lt;depth&gt;... -- &lt;type&gt;... -- &lt;name&gt;... [global=&lt;name&gt;]: the object detail panel, docked in a window
	/// of its own as in the CAD program's main window, with the view depths, view types and parameter-set names (the
	/// first depth and type chosen). A save adds the name and selects it, a delete removes it, the lock button switches
	/// the panel between Global and Default.
	/// </summary>
	public static class ObjectDetailPart
	{
		public static Form Create(string[] args)
		{
			// Docked without a frame, as the panel's own window styles give it in the CAD program (Mono draws frames from FormBorderStyle).
			var form = new FormMgrObjectDetail { TopLevel = false, FormBorderStyle = FormBorderStyle.None, Dock = DockStyle.Fill };
			var lists = new List<List<string>> { new List<string>() };
			foreach (string arg in args)
				if (arg == "--")
					lists.Add(new List<string>());
				else if (!arg.StartsWith("global="))
					lists[lists.Count - 1].Add(arg);
			List<string> At(int i) => i < lists.Count ? lists[i] : new List<string>();
			foreach (string depth in At(0))
				form.ViewDepthAdd(depth, depth == At(0)[0]);
			foreach (string type in At(1))
				form.ViewTypeAdd(type, type == At(1)[0]);
			foreach (string name in At(2))
				form.ViewDepthNameAdd(name);
			form.GlobalViewDepthName = Program.Options(args).Get("global", "");
			Program.SubscribeAll(form, (name, a) => Answer(form, a));
			var window = new Form { Text = "objectdetail", ClientSize = form.ClientSize };
			window.Controls.Add(form);
			// The panel's window styles leave it hidden when it is shown before its window exists.
			window.Shown += (sender, e) => form.Show();
			return window;
		}

		/// <summary>What the CAD program does with a save, a delete and the global/local switch.</summary>
		private static void Answer(FormMgrObjectDetail form, DotNetCallbackArgs args)
		{
			if (args is FormMgrObjectDetail.DepthNameSaveEventArgs)
			{
				string name = (string)args.GetParamByName("SaveName").ValueObject;
				form.ViewDepthNameAdd(name);
				form.ViewDepthNameSelect(name);
			}
			else if (args is FormMgrObjectDetail.DepthNameDeleteEventArgs)
				form.ViewDepthNameDelete((string)args.GetParamByName("DeleteName").ValueObject);
			else if (args is FormMgrObjectDetail.DepthStateChangedEventArgs)
				form.State = (bool)args.GetParamByName("UsingGlobal").ValueObject ? FormMgrObjectDetail.eState.Global : FormMgrObjectDetail.eState.Default;
			args.Handled = true;
		}
	}
}
