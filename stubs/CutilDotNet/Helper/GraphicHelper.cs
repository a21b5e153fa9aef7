// Stand-in for the maker's CutilDotNet graphic helpers (the library can't be had): only the members cadUIDotNet uses.
using System.Drawing;
using System.Windows.Forms;

namespace CutilDotNet.Helper
{
	public static class GraphicHelper
	{
		public static int DisplayTextWidth(string text, Font font, int maxWidth, TextFormatFlags flags)
		{
			return TextRenderer.MeasureText(text ?? "", font, new Size(maxWidth, int.MaxValue), flags).Width;
		}
	}
}
