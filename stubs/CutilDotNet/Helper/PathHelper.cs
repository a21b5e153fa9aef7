// Stand-in for the maker's CutilDotNet path helpers (the library can't be had): only the members cadUIDotNet uses.
using System.Collections.Generic;
using System.IO;

namespace CutilDotNet.Helper
{
	public static class PathHelper
	{
		/// <summary>The files matching the pattern in each existing folder of the list, in list order, each once.</summary>
		public static List<string> GetFileList(IEnumerable<string> folders, string pattern)
		{
			var files = new List<string>();
			foreach (string folder in folders)
			{
				if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
					continue;
				foreach (string file in Directory.GetFiles(folder, pattern))
					if (!files.Contains(file))
						files.Add(file);
			}
			return files;
		}
	}
}
