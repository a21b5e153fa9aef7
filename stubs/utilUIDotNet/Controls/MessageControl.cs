// Stand-in for the maker's message boxes (the library can't be had): only the members cadUIDotNet uses.
using System.Windows.Forms;

namespace utilUIDotNet.Controls
{
	public static class MessageControl
	{
		public static DialogResult ShowInformation(string text, string caption)
		{
			return MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static DialogResult ShowOkCancel(string text, string caption)
		{
			return MessageBox.Show(text, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
		}

		public static DialogResult ShowYesNo(string text, string caption)
		{
			return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		public static DialogResult ShowError(string text, string caption)
		{
			return MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
