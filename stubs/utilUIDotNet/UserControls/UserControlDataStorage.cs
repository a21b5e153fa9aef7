// Stand-in for the maker's data storage bar (the library can't be had): only the members cadUIDotNet uses.
// The forms that hold it keep it hidden; it keeps the settings they give it.
using System.Windows.Forms;

namespace utilUIDotNet.UserControls
{
	public class UserControlDataStorage : UserControl
	{
		public bool ConfirmDelete { get; set; }
		public string EmptyText { get; set; } = "";
		public bool IsExportAvailable { get; set; }
		public string SelectedText { get; set; } = "";
	}
}
