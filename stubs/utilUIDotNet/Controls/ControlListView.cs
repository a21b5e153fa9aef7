// Stand-in for the maker's list view (the library can't be had): only the members cadUIDotNet uses.
// Items show their images from the shared image list; the list draws itself as a plain list view.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace utilUIDotNet.Controls.Basic
{
	public class ControlListView : ListView
	{
		public enum TileTextAlignment { Right, Below }

		public ControlListView()
		{
			SmallImageList = utilUI.ResourceImageList.ImageList;
			LargeImageList = utilUI.ResourceImageList.ImageList;
		}

		public ControlListView(IContainer container) : this()
		{
			container?.Add(this);
		}

		public TileTextAlignment TileTextAlign { get; set; }
		public StringTrimming Trimming { get; set; }
		public int ProposedItemHeight { get; set; }
		public Color HighlightColor { get; set; }
		public bool HighlightItems { get; set; }
		public bool ScaledImages { get; set; }
		public string SearchText { get; set; }
		public int FilterEmptyElement { get; set; }
		public ColumnHeaderAutoResizeStyle ColumnResizeStyle { get; set; }

		/// <summary>The stand-in lets the list view draw its items itself.</summary>
		public new bool OwnerDraw { get; set; }

		public ColumnHeader AddColumn(string text, int width)
		{
			return Columns.Add(text, width);
		}

		/// <summary>The shared image list the items' image indexes point into.</summary>
		public Util.ResourceImageList ImageList => utilUI.ResourceImageList;

		/// <summary>Lays the control over the column's header; with sizeToColumn it takes the column's width.</summary>
		public void AddColumnControl(int column, Control control, bool sizeToColumn)
		{
			int left = 0;
			for (int i = 0; i < column; i++)
				left += Columns[i].Width;
			control.Location = new Point(left, 0);
			if (sizeToColumn)
				control.Width = Columns[column].Width;
			Controls.Add(control);
		}
	}
}
