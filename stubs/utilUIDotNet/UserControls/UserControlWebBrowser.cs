// Stand-in for the maker's web browser user control. A browser is a renderer and is not rebuilt:
// this plain stand-in keeps the address and the default page it is given and shows them as text.
using System;
using System.Windows.Forms;

namespace utilUIDotNet.UserControls
{
	public class UserControlWebBrowser : Controls.ControlWebBrowser
	{
		private string defaultPage;

		/// <summary>The page shown while no address is set.</summary>
		public string DefaultPage
		{
			get { return defaultPage; }
			set { defaultPage = value; if (Url == null) DisplayHtml = value; }
		}
	}
}
