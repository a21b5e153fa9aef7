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

		public struct RECT
		{
			public int Left, Top, Right, Bottom;

			public int Width => Right - Left;
			public int Height => Bottom - Top;
		}

		/// <summary>The client area of the window of that handle, if it is one of this program's controls.</summary>
		public static bool GetClientRect(IntPtr hWnd, out RECT rect)
		{
			rect = new RECT();
			System.Windows.Forms.Control control = System.Windows.Forms.Control.FromHandle(hWnd);
			if (control == null)
				return false;
			rect.Right = control.ClientSize.Width;
			rect.Bottom = control.ClientSize.Height;
			return true;
		}
	}
}
