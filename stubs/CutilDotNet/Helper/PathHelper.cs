// Stand-in for the maker's CutilDotNet path helpers (the library can't be had): only the members cadUIDotNet uses.
using System.Collections.Generic;
using System.IO;

namespace CutilDotNet.Helper
{
	public static class PathHelper
	{
		/// <summary>
		/// The full paths of the files matching the pattern in each existing folder of the list, in list order,
		/// each once. A folder written with backslashes is read with the system's separator.
		/// </summary>
		public static List<string> GetFileList(IEnumerable<string> folders, string pattern)
		{
			var files = new List<string>();
			foreach (string name in folders)
			{
				string folder = name?.Replace('\\', Path.DirectorySeparatorChar);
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
