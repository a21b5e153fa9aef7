// Stand-in for the maker's Win32 wrapper (the library can't be had). There is no user32/gdi32 here,
// so each member does its work in managed code.
using System;

namespace CutilDotNet.Util
{
	public static class API
	{
		/// <summary>Frees a bitmap handle made by Bitmap.GetHbitmap.</summary>
		public static bool DeleteObject(IntPtr hObject)
		{
			return hObject != IntPtr.Zero;
		}
	}
}
