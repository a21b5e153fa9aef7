// Stand-in for the maker's tab control (the library can't be had): only the members cadUIDotNet uses.
using System.Windows.Forms;
using CutilDotNet.Translation;

namespace utilUIDotNet.Controls.Basic
{
	public class ControlTabControl : TabControl
	{
		/// <summary>Wraps the control in a new page titled with the translated token; the page keeps the control in its Tag.</summary>
		public TabPage AddPage(Control control, string title, DockStyle dock)
		{
			var page = new TabPage(TrtMsg.Get(title)) { Tag = control };
			control.Dock = dock;
			page.Controls.Add(control);
			TabPages.Add(page);
			return page;
		}

		/// <summary>The index of the page that holds the control, or -1.</summary>
		public int GetPageIndex(Control control)
		{
			for (int i = 0; i < TabPages.Count; i++)
				if (TabPages[i].Tag == control || TabPages[i] == control)
					return i;
			return -1;
		}

		/// <summary>Selects the page of that index; -1 leaves the selection as it is.</summary>
		public int TabPageVisible
		{
			get { return SelectedIndex; }
			set
			{
				if (value >= 0 && value < TabPages.Count)
					SelectedIndex = value;
			}
		}

		public ControlTabControl()
		{
		}

		public ControlTabControl(System.ComponentModel.IContainer container)
		{
			container?.Add(this);
		}

		/// <summary>Adds the control at its own size on a new page; returns the page's index.</summary>
		public int AddPage(Control control, string title)
		{
			AddPage(control, title, DockStyle.None);
			return TabPages.Count - 1;
		}

		public int AddPage(System.IntPtr controlHandle, string title)
		{
			return AddPage(Control.FromHandle(controlHandle), title);
		}

		public void RemovePage(int index)
		{
			if (index >= 0 && index < TabPages.Count)
				TabPages.RemoveAt(index);
		}

		public void RemovePage(Control control)
		{
			RemovePage(GetPageIndex(control));
		}

		public void RemovePage(System.IntPtr controlHandle)
		{
			RemovePage(Control.FromHandle(controlHandle));
		}

		public int GetPageIndex(System.IntPtr controlHandle)
		{
			return GetPageIndex(Control.FromHandle(controlHandle));
		}
	}
}
