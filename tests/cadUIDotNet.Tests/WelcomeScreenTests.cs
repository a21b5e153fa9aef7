using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using cadUIDotNet.Settings;
using Xunit;

namespace cadUIDotNet.Tests
{
	public class WelcomeScreenTests
	{
		private static FormWelcomeScreen Open(string edition, string module, List<string> calls)
		{
			var form = new FormWelcomeScreen();
			form.SetBranche(edition, module);
			form.InstallPathU = System.IO.Path.GetTempPath();
			form.DisposeAfterHide += (s, a) => calls.Add("DisposeAfterHide");
			form.Init();
			form.AdjustSize();
			form.Show();
			Ui.Pump();
			return form;
		}

		private static string[] PageTitles(Form form)
		{
			TabControl tabs = Find<TabControl>(form).Single();
			return tabs.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray();
		}

		internal static IEnumerable<T> Find<T>(Control root) where T : Control
		{
			foreach (Control c in root.Controls)
			{
				if (c is T t)
					yield return t;
				foreach (T inner in Find<T>(c))
					yield return inner;
			}
		}

		[Theory]
		[InlineData("ar", "pro", new[] { "Zuletzt geöffnete Dateien", "Projektvorlagen", "Kurseinheiten", "Internetupdate" })]
		[InlineData("geo", "pro", new[] { "Zuletzt geöffnete Dateien", "Dokumentation" })]
		[InlineData("viewerar", "style", new[] { "Zuletzt geöffnete Dateien", "Kurseinheiten", "Internetupdate" })]
		public void OpensWithTheEditionsPagesAndClosingHidesIt(string edition, string module, string[] pages)
		{
			Ui.Run(() =>
			{
				var calls = new List<string>();
				FormWelcomeScreen form = Open(edition, module, calls);
				Assert.StartsWith("Willkommen bei ", form.Text);
				Assert.DoesNotContain("#", form.Text);
				Assert.Equal(pages, PageTitles(form));
				form.Close();
				Ui.Pump();
				Assert.False(form.Visible);
				Assert.Equal(new[] { "DisposeAfterHide" }, calls);
				form.DisposeWelcomeScreen();
			});
		}
	}
}
