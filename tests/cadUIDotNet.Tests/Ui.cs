using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace cadUIDotNet.Tests
{
	/// <summary>Runs test code on a thread of its own, as the CAD program's UI thread, and pumps its messages.</summary>
	public static class Ui
	{
		public static void Run(Action action)
		{
			Exception error = null;
			var thread = new Thread(() =>
			{
				try { action(); }
				catch (Exception ex) { error = ex; }
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
		}

		/// <summary>Lets the forms handle what is queued for them.</summary>
		public static void Pump()
		{
			for (int i = 0; i < 5; i++)
				Application.DoEvents();
		}
	}
}
