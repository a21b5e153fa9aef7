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
	}
}
