/*
 * Drives the welcome screen's update check and download against a local HTTP server that each test
 * starts on a free loopback port, serving files from a temporary folder. The constructor builds a
 * user folder holding a status file with the installed version, writes a release installer of
 * seeded random bytes and two test-build files, starts the server, and points both release URL
 * resources and the registry value for test builds at it. Dispose undoes this in turn: answer
 * timers, server, cached resource manager, registry value, folder. Each update test writes an
 * installed version into the status file and checks the page text, the download button or the
 * downloaded bytes; the last two theories check the version parser alone.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using cadUIDotNet.Settings;
using Microsoft.Win32;
using utilUIDotNet.Controls;
using Xunit;

namespace cadUIDotNet.Tests
{
	/// <summary>
	/// The update page against the stand-in update server, started on a free loopback port for each test. The release
	/// server settings are pointed at it through the resources' manager, the test-build server through the registry
	/// value DevUpdateManager reads.
	/// </summary>
	public class UpdateTests : IDisposable
	{
		/// <summary>
		/// The prior contents of this registry value are kept in devServer so Dispose can put them
		/// back.
		/// </summary>
		private const string DevServerKey = "Software\\EVNEDEX\\ELITECAD";
		private const string DevServerValue = "ECAD_DEVUPDATE_SERVER";
		/// <summary>
		/// Name of the release file served; it parses as newer than an installed R2 and as equal to
		/// an installed R3, which the theory's first two rows rely on.
		/// </summary>
		private const string Release = "arUpdate14.1_R3_{2024-03-01}.exe";

		/// <summary>
		/// xUnit makes a new instance per test, so each test gets its own fresh folder tree.
		/// </summary>
		private readonly string root = Path.Combine(Path.GetTempPath(), "cadUIDotNet.UpdateTests." + Guid.NewGuid().ToString("N"));
		private readonly string user, temp, status;
		/// <summary>
		/// Filled from a fixed seed, so the downloaded file can be compared byte for byte.
		/// </summary>
		private readonly byte[] releaseBytes = new byte[200000];
		private readonly HttpListener server;
		/// <summary>
		/// The generated Resources class keeps its manager in this private static field and builds
		/// one only when it is null, so setting it swaps the manager every resource lookup uses.
		/// </summary>
		private readonly FieldInfo resources = typeof(FormWelcomeScreen).Assembly.GetType("cadUIDotNet.Properties.Resources").GetField("resourceMan", BindingFlags.Static | BindingFlags.NonPublic);
		private readonly object devServer;

		public UpdateTests()
		{
			user = Path.Combine(root, "user");
			temp = Path.Combine(root, "temp");
			// The status file the installed version is written to before each check.
			status = Path.Combine(user, "1400", "cad", "glob", "dflt", "nt", "status");
			string files = Path.Combine(root, "files");
			string trunk = Path.Combine(files, "Version 14", "Architektur", "HFs", "Trunk");
			Directory.CreateDirectory(Path.GetDirectoryName(status));
			Directory.CreateDirectory(temp);
			Directory.CreateDirectory(trunk);
			new Random(1).NextBytes(releaseBytes);
			File.WriteAllBytes(Path.Combine(files, Release), releaseBytes);
			// Test builds in the Trunk folder: the 14.1 one is the build a check from Test1 must
			// offer, and the 14.0 one must not be offered in its place.
			File.WriteAllBytes(Path.Combine(trunk, "arUpdate14.1_Test2_{2024-02-01}.exe"), new byte[10]);
			File.WriteAllBytes(Path.Combine(trunk, "arUpdate14.0_Test5_{2024-02-10}.exe"), new byte[10]);

			// Binding port 0 lets the system pick a free port; the probe is stopped so the server
			// can bind that port.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			server = UpdateServer.Program.Start(files, port);
			string address = string.Format("http://127.0.0.1:{0}/", port);
			// Both release URLs now answer with the update path of this server.
			resources.SetValue(null, new UpdateUrls(address + "update"));
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(DevServerKey))
			{
				devServer = key.GetValue(DevServerValue);
				key.SetValue(DevServerValue, address + "builds?");
			}
		}

		public void Dispose()
		{
			// The answer timers are Windows Forms timers created on the UI thread, so they are
			// disposed there.
			Ui.Run(() => answering.ForEach(timer => timer.Dispose()));
			server.Close();
			// With the field null again, the generated class builds its normal manager on the next
			// lookup.
			resources.SetValue(null, null);
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(DevServerKey))
			{
				// A value that existed is restored; otherwise the test's value is removed, and the
				// false argument keeps DeleteValue from throwing if it is gone.
				if (devServer != null)
					key.SetValue(DevServerValue, devServer);
				else
					key.DeleteValue(DevServerValue, false);
			}
			Directory.Delete(root, true);
		}

		/// <summary>The resources, with the release server settings answered by the test's server.</summary>
		private class UpdateUrls : ResourceManager
		{
			private readonly string url;

			public UpdateUrls(string url) : base("cadUIDotNet.Properties.Resources", typeof(FormWelcomeScreen).Assembly)
			{
				this.url = url;
			}

			/// <summary>
			/// Only the two server names are redirected; every other resource comes from the
			/// assembly's own resources.
			/// </summary>
			public override string GetString(string name, CultureInfo culture)
			{
				return name == "URL_updateServer" || name == "URL_updateServerTest" ? url : base.GetString(name, culture);
			}
		}

		/// <summary>
		/// Init runs without Show, so tests that only click buttons need no visible form; the two
		/// host callbacks are recorded by name.
		/// </summary>
		private FormWelcomeScreen Open(List<string> calls)
		{
			var form = new FormWelcomeScreen();
			form.SetBranche("ar", "pro");
			form.InstallPathU = user;
			form.TempPath = temp;
			form.DoEndCad += (s, a) => calls.Add("DoEndCad");
			form.DisposeAfterHide += (s, a) => calls.Add("DisposeAfterHide");
			form.Init();
			return form;
		}

		private static T Named<T>(Control root, string name) where T : Control
		{
			// Reuses the recursive search of WelcomeScreenTests; Single throws unless exactly one
			// control has the name.
			return WelcomeScreenTests.Find<T>(root).Single(c => c.Name == name);
		}

		private static void Click(Control control)
		{
			// Raises only the protected OnClick through reflection, without mouse down or up.
			typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
		}

		private readonly List<System.Windows.Forms.Timer> answering = new List<System.Windows.Forms.Timer>();

		/// <summary>Clicks the button of that text in the next message box, as its user would (until the test ends).</summary>
		private void AnswerMessageBox(string button)
		{
			// Polls every 50 ms, because a message box blocks the UI thread in its own loop and
			// the timer still fires inside it.
			var timer = new System.Windows.Forms.Timer { Interval = 50 };
			answering.Add(timer);
			timer.Tick += (s, e) =>
			{
				// Looks at the direct Button children of every open form for the given text and
				// does nothing until one appears.
				Button yes = Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<Button>()).FirstOrDefault(b => b.Text == button);
				if (yes == null)
					return;
				// The timer is disposed before the click, so it answers only one box.
				timer.Dispose();
				yes.PerformClick();
			};
			timer.Start();
		}

		/// <summary>
		/// Rows: an older release installed offers the release's info page and enables download;
		/// the same release finds nothing; a test build is offered the newer 14.1 test build; a
		/// development build is refused; a stopped server gives the connection error.
		/// </summary>
		[Theory]
		[InlineData("14.1 R2 {2024-01-01}", true, "/info/" + Release, true)]
		[InlineData("14.1 R3 {2024-03-01}", true, "Es stehen keine neuen Updates zur Verfügung", false)]
		[InlineData("14.1 Test1 {2024-01-01}", true, "Ein neues Update ist verfügbar. arUpdate14.1_Test2_{2024-02-01}", true)]
		[InlineData("14.1 Trunk {2024-01-01}", true, "Internetupdate in Entwicklungsversion nicht möglich", false)]
		[InlineData("14.1 R2 {2024-01-01}", false, "Fehler bei Verbindungsaufbau!", false)]
		public void CheckForUpdatesShowsTheServersAnswer(string installed, bool serverUp, string shown, bool download)
		{
			File.WriteAllText(status, installed);
			// Stopping the server before the form opens makes the check fail to connect.
			if (!serverUp)
				server.Stop();
			Ui.Run(() =>
			{
				FormWelcomeScreen form = Open(new List<string>());
				Click(Named<ControlFlatButton>(form, "controlFlatButtonUpdate"));
				Assert.Contains(shown, Named<ControlWebBrowser>(form, "browserUpdatePage").ShownText);
				Assert.Equal(download, Named<ControlFlatButton>(form, "controlFlatButtonDownload").Enabled);
				form.DisposeWelcomeScreen();
			});
		}

		/// <summary>
		/// The same test-build answer must come on each of three clicks in a row.
		/// </summary>
		[Fact]
		public void TestBuildCheckAnswersEveryTime()
		{
			File.WriteAllText(status, "14.1 Test1 {2024-01-01}");
			Ui.Run(() =>
			{
				FormWelcomeScreen form = Open(new List<string>());
				for (int i = 0; i < 3; i++)
				{
					Click(Named<ControlFlatButton>(form, "controlFlatButtonUpdate"));
					Assert.Contains("arUpdate14.1_Test2_{2024-02-01}", Named<ControlWebBrowser>(form, "browserUpdatePage").ShownText);
				}
				form.DisposeWelcomeScreen();
			});
		}

		/// <summary>
		/// The static check runs on the test thread with no form; with R2 installed it must report
		/// the served release.
		/// </summary>
		[Fact]
		public void CheckForUpdateAnswersWithoutAForm()
		{
			File.WriteAllText(status, "14.1 R2 {2024-01-01}");
			Assert.True(FormWelcomeScreen.CheckForUpdate(user, "1400", "ar", "pro", "de", false));
		}

		[Fact]
		public void DownloadWritesTheFileAndInstallingEndsCad()
		{
			File.WriteAllText(status, "14.1 R2 {2024-01-01}");
			Ui.Run(() =>
			{
				var calls = new List<string>();
				FormWelcomeScreen form = Open(calls);
				// Answers Yes to the first message box with that button, which can appear while
				// the form is shown.
				AnswerMessageBox("Yes");
				Assert.True(form.IsUpdateAvailable);
				form.Show();
				Ui.Pump();
				// Mono may post the Windows Forms context's calls to a thread other than this one, where nobody
				// pumps them: with a plain context the web client's events come on pool threads, and the page hands
				// them to this thread with Invoke, as it is written to.
				SynchronizationContext context = SynchronizationContext.Current;
				SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
				Click(Named<ControlFlatButton>(form, "controlFlatButtonDownload"));
				// The previous context is restored right after the click, so only the download's
				// start sees the plain one.
				SynchronizationContext.SetSynchronizationContext(context);
				form.Close();
				// Closing brings a second box; answering Yes must end the program, which the host
				// learns through DoEndCad.
				AnswerMessageBox("Yes");
				// Pumps messages so timers and Invoke'd download events run, leaving on the first
				// callback or after 20 seconds.
				var watch = Stopwatch.StartNew();
				while (calls.Count == 0 && watch.Elapsed < TimeSpan.FromSeconds(20))
				{
					Application.DoEvents();
					Thread.Sleep(10);
				}
				// Exactly DoEndCad: the form must not also ask to be disposed after hiding.
				Assert.Equal(new[] { "DoEndCad" }, calls);
				Assert.Equal(eDownloadStatus.FinishedSuccess, form.DownloadStatus());
				Assert.Equal(Path.Combine(temp, Release), form.GetUpdateExePath());
				Assert.Equal(releaseBytes, File.ReadAllBytes(form.GetUpdateExePath()));
				form.DisposeWelcomeScreen();
			});
		}

		/// <summary>
		/// The major and minor number decides first (14.2 Test1 beats 14.1 Test5, 14.0 HF3 loses to
		/// 14.1 despite a later date); an R build beats test, beta and RC builds and Beta beats
		/// Test; then the build number, then HF number, then date. Another edition prefix or a
		/// different major version is never newer.
		/// </summary>
		[Theory]
		[InlineData("arUpdate14.2_Test1_{2024-01-01}", "arUpdate14.1_Test5_{2024-01-01}", true)]
		[InlineData("arUpdate14.0_Test5_HF3_{2024-02-01}", "arUpdate14.1_Test1_{2024-01-01}", false)]
		[InlineData("arUpdate14.1_Test1_{2024-02-01}", "arUpdate14.1_Beta1_{2024-01-01}", false)]
		[InlineData("arUpdate14.1_Test2_{2024-01-01}", "arUpdate14.1_Test1_HF3_{2024-02-01}", true)]
		[InlineData("arUpdate14.1_Test1_HF5_{2024-02-01}", "arUpdate14.1_Test2_{2024-01-01}", false)]
		[InlineData("arUpdate14.1_Test1_HF2_{2024-01-01}", "arUpdate14.1_Test1_HF1_{2024-02-01}", true)]
		[InlineData("arUpdate14.1_Test1_{2024-02-01}", "arUpdate14.1_Test1_{2024-01-01}", true)]
		[InlineData("arUpdate14.1_Test1_{2024-01-01}", "arUpdate14.1_Test1_{2024-01-01}", false)]
		[InlineData("meUpdate14.2_Test1_{2024-01-01}", "arUpdate14.1_Test1_{2024-01-01}", false)]
		[InlineData("arUpdate15.0_Test1_{2024-01-01}", "arUpdate14.1_Test1_{2024-01-01}", false)]
		[InlineData("arUpdate14.2_R1_{2024-01-01}", "arUpdate14.1_Test1_{2024-01-01}", true)]
		[InlineData("arUpdate14.1_Beta1_{2024-01-01}", "arUpdate14.1_Test2_{2024-02-01}", true)]
		[InlineData("arUpdate14.1_R1_{2024-01-01}", "arUpdate14.1_RC2_{2024-02-01}", true)]
		public void IsNewerThanOrdersTestBuilds(string version, string than, bool newer)
		{
			Assert.Equal(newer, EliteVersionParser.parseVersion(version).IsNewerThan(EliteVersionParser.parseVersion(than)));
		}

		/// <summary>
		/// An unknown edition prefix, an unknown release word and an impossible date each make
		/// parseVersion return null.
		/// </summary>
		[Theory]
		[InlineData("xyUpdate14.1_R1_{2024-01-01}")]
		[InlineData("arUpdate14.1_Gamma1_{2024-01-01}")]
		[InlineData("arUpdate14.1_R1_{2024-13-45}")]
		public void ParserRejectsUnknownEditionReleaseWordOrBadDate(string name)
		{
			Assert.Null(EliteVersionParser.parseVersion(name));
		}
	}
}
