// Stand-in for the maker's CutilDotNet file helpers (the library can't be had): only the members cadUIDotNet uses.
using System;
using System.Diagnostics;

namespace CutilDotNet.Helper
{
	public static class FileHelper
	{
		/// <summary>Opens a document or address with the desktop's opener.</summary>
		public static bool StartProcess(string path)
		{
			try
			{
				if (Environment.OSVersion.Platform == PlatformID.Unix)
				{
					// A document path written with backslashes is handed on with the system's separator.
					if (!path.Contains("://"))
						path = path.Replace('\\', '/');
					Process.Start(new ProcessStartInfo("xdg-open") { Arguments = "\"" + path.Replace("\"", "\\\"") + "\"", UseShellExecute = false });
				}
				else
					Process.Start(path);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
