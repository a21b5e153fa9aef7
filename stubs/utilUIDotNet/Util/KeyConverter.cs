// Stand-in for the maker's key converter (the library can't be had): only the members cadUIDotNet uses.
using System.Windows.Forms;

namespace utilUIDotNet.Util
{
	public static class KeyConverter
	{
		/// <summary>The key's name in an accelerator text: "C" for Keys.C, "5" for Keys.D5, "F5", "Delete".</summary>
		public static string ToVirtualKey(Keys key)
		{
			if (key >= Keys.D0 && key <= Keys.D9)
				return ((char)key).ToString();
			return key.ToString();
		}

		/// <summary>Keys that may be an accelerator alone, with no modifier: the function keys.</summary>
		public static bool IsSingleKey(Keys key)
		{
			return key >= Keys.F1 && key <= Keys.F24;
		}
	}
}
