using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace cadUIDotNet.Tests
{
	/// <summary>
	/// Runs test code on one UI thread that all tests share, as the CAD program has one UI thread
	/// (Mono's Windows Forms keeps per-process state on the first thread that used it).
	/// </summary>
	public static class Ui
	{
		/// <summary>
		/// The folder in which tests choose files through Mono's file dialogs: it is kept (the dialogs reopen in
		/// the last folder used, and one that is gone stops them with a message) and holds no images (the
		/// dialogs' thumbnail thread can lock up when one closes while it works).
		/// </summary>
		public static readonly string FileFolder = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cadUIDotNet.Tests.Files")).FullName;

		private static readonly System.Collections.Concurrent.BlockingCollection<Action> queue = new System.Collections.Concurrent.BlockingCollection<Action>();

		static Ui()
		{
			var thread = new Thread(() =>
			{
				foreach (Action work in queue.GetConsumingEnumerable())
					work();
			}) { IsBackground = true };
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
		}

		public static void Run(Action action)
		{
			Exception error = null;
			using (var done = new ManualResetEventSlim())
			{
				queue.Add(() =>
				{
					try { action(); }
					catch (Exception ex) { error = ex; }
					finally { done.Set(); }
				});
				done.Wait();
			}
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
		}

		/// <summary>Calls the protected event method (OnClick, OnMouseDown, ...) that the type declares, as Windows Forms does.</summary>
		public static void Call(Type type, Control control, string method, EventArgs args)
		{
			type.GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
		}

		/// <summary>A left click as the user gives it: pressed, clicked, released over the control.</summary>
		public static void Click(Control control, int x = 5, int y = 5)
		{
			var args = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
			Call(typeof(Control), control, "OnMouseDown", args);
			Call(typeof(Control), control, "OnClick", EventArgs.Empty);
			Call(typeof(Control), control, "OnMouseClick", args);
			Call(typeof(Control), control, "OnMouseUp", args);
			Pump();
		}

		/// <summary>Lets the forms handle what is queued for them.</summary>
		public static void Pump()
		{
			for (int i = 0; i < 5; i++)
				Application.DoEvents();
		}
	}
}
