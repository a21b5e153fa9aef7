// Stand-in for the maker's base user control (the library can't be had): only the members cadUIDotNet uses.
using System.Windows.Forms;

namespace utilUIDotNet.UserControls
{
	public class UserControlBase : UserControl
	{
	}
}
