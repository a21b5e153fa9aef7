// Stand-in for the maker's list view (the library can't be had): only the members cadUIDotNet uses.
// Items show their images from the shared image list; owner-drawn tiles draw the image at the tile size, other views draw as a plain list view.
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

		/// <summary>Owner-drawn tiles show the item's image in the tile with the text beside or below it.</summary>
		public new bool OwnerDraw { get { return base.OwnerDraw; } set { base.OwnerDraw = value; } }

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

		/// <summary>The size of a tile; the list lays its tiles out in that size.</summary>
		public new Size TileSize
		{
			get { return base.TileSize; }
			set
			{
				base.TileSize = value;
				LargeImageList = new ImageList { ImageSize = new Size(System.Math.Max(1, value.Width - 4), System.Math.Max(1, value.Height - 4)) };
			}
		}

		protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
		{
			e.DrawDefault = true;
			base.OnDrawColumnHeader(e);
		}

		protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
		{
			e.DrawDefault = true;
			base.OnDrawSubItem(e);
		}

		protected override void OnDrawItem(DrawListViewItemEventArgs e)
		{
			base.OnDrawItem(e);
			if (View != View.Tile)
			{
				e.DrawDefault = true;
				return;
			}
			Rectangle r = e.Bounds;
			if (e.Item.Selected)
				using (var b = new SolidBrush(HighlightColor))
					e.Graphics.FillRectangle(b, r);
			int textHeight = Font.Height + 4;
			bool below = TileTextAlign == TileTextAlignment.Below;
			var imageRect = below ? new Rectangle(r.X + 2, r.Y + 2, r.Width - 4, r.Height - textHeight - 2) : new Rectangle(r.X + 2, r.Y + 2, r.Height - 4, r.Height - 4);
			Image image = utilUI.ResourceImageList.GetImage(e.Item.ImageIndex);
			if (image != null && imageRect.Width > 0 && imageRect.Height > 0)
			{
				double scale = System.Math.Min((double)imageRect.Width / image.Width, (double)imageRect.Height / image.Height);
				var size = new Size((int)(image.Width * scale), (int)(image.Height * scale));
				e.Graphics.DrawImage(image, new Rectangle(imageRect.X + (imageRect.Width - size.Width) / 2, imageRect.Y + (imageRect.Height - size.Height) / 2, size.Width, size.Height));
			}
			var textRect = below ? new Rectangle(r.X, r.Bottom - textHeight, r.Width, textHeight) : new Rectangle(imageRect.Right + 2, r.Y, r.Right - imageRect.Right - 2, r.Height);
			TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | (below ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left) |
				(Trimming == StringTrimming.EllipsisPath ? TextFormatFlags.PathEllipsis : TextFormatFlags.EndEllipsis);
			TextRenderer.DrawText(e.Graphics, e.Item.Text, Font, textRect, ForeColor, flags);
		}
	}
}
