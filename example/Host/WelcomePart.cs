/*
 * Builds the welcome screen from name=value options, or, with checkupdate=true, only prints the
 * update check's result and returns no form. Each option falls back to a default or to the form's
 * own value when absent. The form is configured, subscribed to its callbacks, initialised, given
 * its project, then sized. Answer stands in for the CAD program: open calls are only marked
 * handled, and ending or hiding disposes the screen and stops the message loop.
 */
using System;
using System.Windows.Forms;
using cadUIDotNet.Settings;
using CutilDotNet.Util;

namespace Host
{
	/// <summary>
	/// welcome [edition=ar|me|b2c|geo|viewerar] [module=free|style|bim|pro] [install=DIR] [templates=DIR] [temp=DIR]
	///         [projects=DIR] [group=NAME] [project=NAME] [usegroup=true] [version=1400] [language=de] [area=at] [test=true] [checkupdate=true]
	/// </summary>
	public static class WelcomePart
	{
		public static Form Create(string[] args)
		{
			var o = Program.Options(args);
			if (o.Get("checkupdate", "false") == "true")
			{
				// Only the literal "true" switches test on; any other value counts as false.
				Console.WriteLine("CheckForUpdate value=" + FormWelcomeScreen.CheckForUpdate(o.Get("install", null), o.Get("version", "1400"),
					o.Get("edition", "ar"), o.Get("module", "pro"), o.Get("language", "de"), o.Get("test", "false") == "true"));
				return null;
			}
			var form = new FormWelcomeScreen();
			form.SetBranche(o.Get("edition", "ar"), o.Get("module", "pro"));
			form.InstallPathU = o.Get("install", form.InstallPathU);
			form.TemplatePath = o.Get("templates", null);
			// Trailing separators are trimmed, so a temp folder of "/tmp/" becomes "/tmp".
			form.TempPath = o.Get("temp", System.IO.Path.GetTempPath().TrimEnd('/', '\\'));
			form.EliteVersion = o.Get("version", form.EliteVersion);
			form.Language = o.Get("language", form.Language);
			form.Area = o.Get("area", form.Area);
			form.UseTestPage = o.Get("test", "false") == "true";
			Program.SubscribeAll(form, (name, a) => Answer(form, name, a));
			// Init runs after the settings above are set and before the project is set below.
			form.Init();
			// usegroup is true unless given as something other than "true".
			form.Project.Set(o.Get("projects", ""), o.Get("group", ""), o.Get("project", ""), o.Get("usegroup", "true") == "true");
			form.AdjustSize();
			Console.WriteLine("IsUpdateAvailable value=" + form.IsUpdateAvailable);
			return form;
		}

		/// <summary>What the CAD program does with the welcome screen's calls.</summary>
		private static void Answer(FormWelcomeScreen form, string name, DotNetCallbackArgs args)
		{
			// Names not listed here are left unhandled.
			switch (name)
			{
				case "SetOpenFile":
				case "SetOpenTemplate":
				case "SetOpenProject":
					args.Handled = true;
					break;
				case "DoEndCad":
					Console.WriteLine("GetUpdateExePath value=" + form.GetUpdateExePath());
					Console.WriteLine("DownloadStatus value=" + form.DownloadStatus());
					form.DisposeWelcomeScreen();
					Application.ExitThread();
					break;
				// Same as DoEndCad, without printing the update details.
				case "DisposeAfterHide":
					form.DisposeWelcomeScreen();
					Application.ExitThread();
					break;
			}
		}
	}
}
