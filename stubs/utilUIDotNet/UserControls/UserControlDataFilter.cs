// Stand-in for the maker's filter bar (the library can't be had): only the members cadUIDotNet uses.
// A bar with one text box that holds the filter expression; the host reads and sets it through FilterExpr.
using System.Windows.Forms;

namespace utilUIDotNet.UserControls
{
	public class UserControlDataFilter : UserControl
	{
		private readonly TextBox textBoxFilter = new TextBox { Dock = DockStyle.Fill };

		public UserControlDataFilter()
		{
			Controls.Add(textBoxFilter);
		}

		public string FilterExpr
		{
			get { return textBoxFilter.Text; }
			set { textBoxFilter.Text = value ?? ""; }
		}
	}
}
