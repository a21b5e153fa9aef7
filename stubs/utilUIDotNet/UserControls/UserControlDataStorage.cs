// Stand-in for the maker's bar of stored data sets (the library can't be had): only the members cadUIDotNet
// uses. The forms set its texts and switches and keep it hidden; it stores them and shows nothing else.
using System.Windows.Forms;

namespace utilUIDotNet.UserControls
{
	public class UserControlDataStorage : UserControl
	{
		public bool ConfirmDelete { get; set; }
		public string EmptyText { get; set; }
		public bool IsExportAvailable { get; set; }
		public string SelectedText { get; set; }
	}
}
