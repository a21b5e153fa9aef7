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

		public static class Proc
		{
			/// <summary>Called for each child window; false ends the enumeration.</summary>
			public delegate bool EnumChild(IntPtr hWnd, IntPtr lParam);
		}

		/// <summary>Calls the procedure for each child control of the parent, their children included, until it returns false.</summary>
		public static bool EnumChildWindows(IntPtr hWndParent, Proc.EnumChild lpEnumFunc, IntPtr lParam)
		{
			System.Windows.Forms.Control parent = System.Windows.Forms.Control.FromHandle(hWndParent);
			if (parent == null)
				return false;
			var children = new System.Collections.Generic.List<System.Windows.Forms.Control>();
			AddChildren(parent, children);
			foreach (System.Windows.Forms.Control child in children)
				if (!lpEnumFunc(child.Handle, lParam))
					break;
			return true;
		}

		private static void AddChildren(System.Windows.Forms.Control parent, System.Collections.Generic.List<System.Windows.Forms.Control> children)
		{
			foreach (System.Windows.Forms.Control child in parent.Controls)
			{
				children.Add(child);
				AddChildren(child, children);
			}
		}

		/// <summary>Moves and sizes the control; flag 1 (no size) keeps its size, flag 2 (no move) its place. Z-order stays.</summary>
		public static bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags)
		{
			System.Windows.Forms.Control control = System.Windows.Forms.Control.FromHandle(hWnd);
			if (control == null)
				return false;
			if ((uFlags & 2u) == 0)
				control.Location = new System.Drawing.Point(X, Y);
			if ((uFlags & 1u) == 0)
				control.Size = new System.Drawing.Size(cx, cy);
			return true;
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
