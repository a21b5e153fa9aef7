// Stand-in for the maker's translation service (the library can't be had): it gives the default text it is handed.
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace CutilDotNet.Translation
{
	public static class TrtMsg
	{
		public enum Group { AR, CAD, Common, DIALOG, EXP_HOST, First, ToolbarAdmin, Trt, UI, cadUIDotNet }

		private static readonly Regex Token = new Regex(@"^[A-Za-z_]+#\d+#(.*)$", RegexOptions.Singleline);

		public static string Get(Group group, int id, string text)
		{
			return text;
		}

		/// <summary>A token "GROUP#id#text" shows as its text; anything else stays as it is.</summary>
		public static string Get(string token)
		{
			if (token == null)
				return null;
			Match m = Token.Match(token);
			return m.Success ? m.Groups[1].Value : token;
		}

		public static void Translate(Control control)
		{
			control.Text = Get(control.Text);
			foreach (Control child in control.Controls)
				Translate(child);
		}
	}
}
