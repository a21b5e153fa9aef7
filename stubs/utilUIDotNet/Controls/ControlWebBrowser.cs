// Stand-in for the maker's web browser control. A browser is a renderer and is not rebuilt:
// this plain stand-in keeps the address or the HTML it is given and shows it as text.
using System;
using System.Windows.Forms;

namespace utilUIDotNet.Controls
{
	public class ControlWebBrowser : UserControl
	{
		private readonly TextBox view = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, BorderStyle = System.Windows.Forms.BorderStyle.None };
		private string displayHtml;
		private Uri url;

		public ControlWebBrowser()
		{
			Controls.Add(view);
		}

		/// <summary>The HTML shown; setting it clears the address.</summary>
		public string DisplayHtml
		{
			get { return displayHtml; }
			set { displayHtml = value; url = null; view.Text = value ?? ""; }
		}

		/// <summary>The address shown; null when HTML is shown.</summary>
		public Uri Url
		{
			get { return url; }
			set { url = value; view.Text = value?.ToString() ?? ""; }
		}

		/// <summary>The text on the screen: the address or the HTML.</summary>
		public string ShownText => view.Text;

		public void Navigate(Uri address)
		{
			Url = address;
		}

		public bool AllowNavigation { get; set; }
		public bool AllowWebBrowserDrop { get; set; }
		public bool IsWebBrowserContextMenuEnabled { get; set; }
		public bool ScriptErrorsSuppressed { get; set; }
		public bool ScrollBarsEnabled { get; set; }
		public bool WebBrowserShortcutsEnabled { get; set; }
		public int TimeOut { get; set; }
	}
}
