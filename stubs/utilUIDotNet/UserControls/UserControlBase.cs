// Stand-in for the maker's base user control (the library can't be had): only the members cadUIDotNet uses.
using System.Windows.Forms;

namespace utilUIDotNet.UserControls
{
	public class UserControlBase : UserControl
	{
		private Timer idleTimer;

		/// <summary>Called about ten times a second while the control has a window, when its thread has nothing else to do.</summary>
		protected virtual void OnIdle()
		{
		}

		protected override void OnHandleCreated(System.EventArgs e)
		{
			base.OnHandleCreated(e);
			idleTimer = new Timer { Interval = 100 };
			idleTimer.Tick += (s, a) => OnIdle();
			idleTimer.Start();
		}

		protected override void OnHandleDestroyed(System.EventArgs e)
		{
			idleTimer?.Dispose();
			idleTimer = null;
			base.OnHandleDestroyed(e);
		}
	}
}
