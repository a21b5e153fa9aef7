// Stand-in for the maker's base form (the library can't be had): only the members cadUIDotNet uses.
// The host places the form with UpdateWindowRect; the location is kept as RelLocation for later updates.
using System.Drawing;
using System.Windows.Forms;

namespace utilUIDotNet.Forms
{
	public class FormBase : Form
	{
		public FormBase()
		{
			StartPosition = FormStartPosition.Manual;
		}

		public Point RelLocation { get; private set; }

		public virtual void UpdateWindowRect(int x, int y, int width, int height)
		{
			RelLocation = new Point(x, y);
			Bounds = new Rectangle(x, y, width, height);
		}
	}
}
