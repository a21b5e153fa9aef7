/*
 * Drives the docked object-detail panel through its lists, its save and delete buttons and its
 * lock switch, and checks which callbacks it raises and what its name list shows. Open builds the
 * panel inside a host window and records each call. It also answers save, delete and state
 * callbacks as the host would, so later assertions see the list after the host's reply. Asked
 * answers a message box from a timer while a click runs, Click reaches the protected OnClick by
 * reflection, and Close disposes the window Open created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using cadUIDotNet.Manager;
using CutilDotNet.Util;
using utilUIDotNet.Controls;
using utilUIDotNet.UserControls;
using Xunit;

namespace cadUIDotNet.Tests
{
	public class ObjectDetailTests
	{
		/// <summary>
		/// The panel docked in a window as the CAD program docks it, with two depths, two types, the names and the global
		/// name. Each callback is noted without its Element parameter; a save adds the name, a delete removes it, the
		/// switch sets the state, as the CAD program answers them.
		/// </summary>
		private static FormMgrObjectDetail Open(List<string> calls, string global, params string[] names)
		{
			// Adding a Form to another control's Controls throws unless TopLevel is false, so this
			// must be set before the window below takes it in.
			var form = new FormMgrObjectDetail { TopLevel = false, FormBorderStyle = FormBorderStyle.None, Dock = DockStyle.Fill };
			form.ViewDepthAdd("Standard", true);
			form.ViewDepthAdd("Fein", false);
			form.ViewTypeAdd("Grundriss", true);
			form.ViewTypeAdd("Schnitt", false);
			foreach (string name in names)
				form.ViewDepthNameAdd(name);
			form.GlobalViewDepthName = global;
			form.ElementCallback += (sender, args) =>
			{
				// Skip(1) drops the leading Element parameter; each remaining parameter prints as
				// Name=Value, giving entries such as ViewDepth=Fein.
				calls.Add(string.Join(" ", args.Params.Skip(1)));
				if (args is FormMgrObjectDetail.DepthNameSaveEventArgs)
					form.ViewDepthNameAdd((string)args.GetParamByName("SaveName").ValueObject);
				else if (args is FormMgrObjectDetail.DepthNameDeleteEventArgs)
					form.ViewDepthNameDelete((string)args.GetParamByName("DeleteName").ValueObject);
				else if (args is FormMgrObjectDetail.DepthStateChangedEventArgs)
					form.State = (bool)args.GetParamByName("UsingGlobal").ValueObject ? FormMgrObjectDetail.eState.Global : FormMgrObjectDetail.eState.Default;
				args.Handled = true;
			};
			// The window starts at the panel's client size; the resize test widens it to make the
			// docked panel report a new size.
			var window = new Form { ClientSize = form.ClientSize };
			window.Controls.Add(form);
			window.Show();
			form.Show();
			Ui.Pump();
			return form;
		}

		private static void Close(FormMgrObjectDetail form)
		{
			var window = (Form)form.Parent;
			window.Close();
			window.Dispose();
		}

		private static T Named<T>(Control root, string name) where T : Control
		{
			// Single throws when no control or several controls carry the name, so each lookup
			// also checks that the name is unique in the panel.
			return WelcomeScreenTests.Find<T>(root).Single(c => c.Name == name);
		}

		private static UserControlComboBox Names(FormMgrObjectDetail form)
		{
			return Named<UserControlComboBox>(form, "userControlComboBoxDarstellungsName");
		}

		private static string[] Items(UserControlComboBox combo)
		{
			return combo.Items.Cast<string>().ToArray();
		}

		/// <summary>
		/// Runs the action; a message box it shows is answered with the button of that text, as its user would. Returns
		/// the box's caption, or null when none was shown.
		/// </summary>
		private static string Asked(string button, Action action)
		{
			string caption = null;
			using (var timer = new Timer { Interval = 50 })
			{
				// Tick arrives through the message loop, which keeps running inside a modal box,
				// so it can find and answer the box while action() is still blocked.
				timer.Tick += (s, e) =>
				{
					Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Controls.OfType<Button>().Any(b => b.Text == button));
					if (box == null)
						return;
					timer.Stop();
					caption = box.Text;
					box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
				};
				timer.Start();
				action();
			}
			return caption;
		}

		private static void Click(Control control)
		{
			// Invoke dispatches virtually, so an override such as CheckBox's, which flips Checked,
			// runs instead of only the base method.
			typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
			Ui.Pump();
		}

		[Fact]
		public void ChoosingADepthATypeOrANameSendsItTheGlobalSetByItsBareName()
		{
			Ui.Run(() =>
			{
				var calls = new List<string>();
				// With global Std the list reads Alpha, Std (Global); index 1 is the marked entry,
				// yet its callback carries the bare Std.
				FormMgrObjectDetail form = Open(calls, "Std", "Alpha", "Std");
				Named<UserControlComboBox>(form, "userControlComboBoxDarstellungsTiefe").SelectedIndex = 1;
				Named<UserControlComboBox>(form, "userControlComboBoxAnsichtsTyp").SelectedIndex = 1;
				Names(form).SelectedIndex = 1;
				Names(form).SelectedIndex = 0;
				Assert.Equal(new[] { "ViewDepth=Fein", "ViewType=Schnitt", "DepthName=Std", "DepthName=Alpha" }, calls);
				Close(form);
			});
		}

		/// <summary>
		/// A new name is sent unasked and appended. An empty one gets a box answered OK and sends
		/// nothing. An existing name asks under Speichern and is sent only on Yes, and the marked
		/// entry is sent as bare Std. No case doubles a name in the list.
		/// </summary>
		[Theory]
		[InlineData("Neu", "Yes", false, "SaveName=Neu")]
		[InlineData("", "OK", true, null)]
		[InlineData("Alpha", "No", true, null)]
		[InlineData("Alpha", "Yes", true, "SaveName=Alpha")]
		[InlineData("Std (Global)", "Yes", true, "SaveName=Std")]
		public void SaveSendsANewNameRefusesAnEmptyOneAndAsksBeforeReplacing(string text, string button, bool asks, string sent)
		{
			Ui.Run(() =>
			{
				var calls = new List<string>();
				FormMgrObjectDetail form = Open(calls, "Std", "Alpha", "Std");
				Names(form).Text = text;
				calls.Clear();
				string caption = Asked(button, () => Click(Named<ControlButton>(form, "buttonDepthSave")));
				Assert.Equal(asks ? "Speichern" : null, caption);
				Assert.Equal(sent == null ? new string[0] : new[] { sent }, calls);
				Assert.Equal(text == "Neu" ? new[] { "Alpha", "Std (Global)", "Neu" } : new[] { "Alpha", "Std (Global)" }, Items(Names(form)));
				Close(form);
			});
		}

		/// <summary>
		/// With Alpha, Beta, Std, Delta and global Std, index 0 deletes Alpha without a box, while
		/// index 2, the marked entry, asks under Löschen.
		/// </summary>
		[Theory]
		[InlineData(0, false, "Alpha", new[] { "Beta", "Std (Global)", "Delta" })]
		[InlineData(2, true, "Std", new[] { "Alpha", "Beta", "Delta" })]
		public void DeleteSendsTheNameWhichGoesOnceTheHostRemovesItTheOthersStillSendTheirNames(int index, bool asks, string sent, string[] left)
		{
			Ui.Run(() =>
			{
				var calls = new List<string>();
				FormMgrObjectDetail form = Open(calls, "Std", "Alpha", "Beta", "Std", "Delta");
				Names(form).SelectedIndex = index;
				calls.Clear();
				string caption = Asked("Yes", () => Click(Named<ControlButton>(form, "buttonDepthDelete")));
				Assert.Equal(asks ? "Löschen" : null, caption);
				Assert.Equal("DeleteName=" + sent, calls.First());
				Assert.Equal(left, Items(Names(form)));
				calls.Clear();
				// Each remaining entry, selected in turn, must send its own name, so names and
				// positions stay matched after the removal.
				for (int i = 0; i < left.Length; i++)
					Names(form).SelectedIndex = i;
				Assert.Equal(left.Select(name => "DepthName=" + name.Replace(" (Global)", "")), calls);
				Close(form);
			});
		}

		[Fact]
		public void NamesFilledAgainAfterClearingSendTheirOwnNamesAndTheGlobalOneIsMarkedAgain()
		{
			Ui.Run(() =>
			{
				var calls = new List<string>();
				FormMgrObjectDetail form = Open(calls, "Std", "Alpha", "Std");
				// The selection made before the clear must not make the refilled entries send
				// stale names.
				Names(form).SelectedIndex = 1;
				form.ViewDepthNameClear();
				form.ViewDepthNameAdd("Beta");
				calls.Clear();
				Names(form).SelectedIndex = 0;
				form.ViewDepthNameAdd("Std");
				Names(form).SelectedIndex = 1;
				Assert.Equal(new[] { "DepthName=Beta", "DepthName=Std" }, calls);
				Assert.Equal(new[] { "Beta", "Std (Global)" }, Items(Names(form)));
				Close(form);
			});
		}

		[Fact]
		public void TheLockSwitchesToGlobalWhichDisablesSavingDeletingAndTheListsAndBack()
		{
			Ui.Run(() =>
			{
				var calls = new List<string>();
				FormMgrObjectDetail form = Open(calls, "Std", "Alpha", "Std");
				Control[] locked = { Named<ControlButton>(form, "buttonDepthSave"), Named<ControlButton>(form, "buttonDepthDelete"), Names(form), Named<UserControlComboBox>(form, "userControlComboBoxDarstellungsTiefe") };
				CheckBox toggle = Named<CheckBox>(form, "buttonDepthIsGlobal");
				// The host's answer in Open turns UsingGlobal=True into the Global state, which
				// disables the four controls.
				Click(toggle);
				Assert.Equal(new[] { "UsingGlobal=True" }, calls);
				Assert.All(locked, control => Assert.False(control.Enabled));
				Click(toggle);
				Assert.Equal(new[] { "UsingGlobal=True", "UsingGlobal=False" }, calls);
				Assert.All(locked, control => Assert.True(control.Enabled));
				Close(form);
			});
		}

		[Fact]
		public void ResizingThePanelOrMovingItsSplitterReportsTheSize()
		{
			Ui.Run(() =>
			{
				var calls = new List<string>();
				FormMgrObjectDetail form = Open(calls, "", "Alpha");
				SplitContainer split = WelcomeScreenTests.Find<SplitContainer>(form).Single();
				form.Parent.Width += 60;
				Ui.Pump();
				string size = string.Format("Width={0} Height={1}", split.Width, split.Height);
				// Distinct allows repeated reports, but each one must equal the split container's
				// new size.
				Assert.Equal(size, Assert.Single(calls.Distinct()));
				calls.Clear();
				// The splitter moves within an unchanged panel, so the same size is reported
				// again.
				split.SplitterDistance += 40;
				Ui.Pump();
				Assert.Equal(size, Assert.Single(calls.Distinct()));
				Close(form);
			});
		}

		[Theory]
		[InlineData("A B C =B", "A|B (Global)|C")]
		[InlineData("A B C =B =C", "A|B|C (Global)")]
		[InlineData("A B C =B =", "A|B|C")]
		[InlineData("=D A D", "A|D (Global)")]
		public void TheGlobalNameIsMarkedOnItsEntryOnly(string steps, string shown)
		{
			Ui.Run(() =>
			{
				using (var form = new FormMgrObjectDetail())
				{
					// A step starting with = sets the global name to the rest, and any other step
					// adds a name. The cases move the mark from B to C, clear it with a bare =,
					// and mark D when it is added after being named global.
					foreach (string step in steps.Split(' '))
						if (step.StartsWith("="))
							form.GlobalViewDepthName = step.Substring(1);
						else
							form.ViewDepthNameAdd(step);
					Assert.Equal(shown.Split('|'), Items(Names(form)));
				}
			});
		}
	}
}
