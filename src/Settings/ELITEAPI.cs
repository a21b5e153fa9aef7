// Stand-in for the CAD program's native API, which loads this library and can't be had here:
// only the thumbnail reader of drawing files that the welcome screen calls. It finds no thumbnail.
using System;
using System.Drawing;

namespace cadUIDotNet.Settings
{
	public static class ELITEAPI
	{
		/// <summary>The file's thumbnail as a bitmap handle and its description; IntPtr.Zero when it has none.</summary>
		public static IntPtr GetEliteFileBitmap(string fileName, Size size, out string description)
		{
			description = "";
			return IntPtr.Zero;
		}
	}
}
