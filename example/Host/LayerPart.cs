using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using cadUIDotNet.Manager;
using utilUIDotNet.UserControls;

namespace Host
{
	/// <summary>
	/// layer &lt;layer&gt;... [-- &lt;filter&gt;...]: the layer manager with one row per layer name and one filter row per
	/// filter name, and the filter toolbar: new, edit, delete (disabled while there is no filter) and the toggle "active".
	/// </summary>
	public static class LayerPart
	{
		private const int FilterGroup = 0;
		private const int CommandNew = 2101, CommandEdit = 2102, CommandDelete = 2103, CommandActive = 2104;

		public static Form Create(string[] args)
		{
			var form = new FormMgrLayer();
			int split = System.Array.IndexOf(args, "--");
			string[] layers = split < 0 ? args : args.Take(split).ToArray();
			string[] filters = split < 0 ? new string[0] : args.Skip(split + 1).ToArray();
			// The CAD program puts its layer and filter images into the shared image list; these stand for them.
			int layerImage = Add("host_layer", Color.SteelBlue);
			int filterImage = Add("host_layer_filter", Color.DarkOrange);
			foreach (string name in layers)
				form.TreeLayer.Items.Add(Row(name, layerImage));
			foreach (string name in filters)
				form.TreeFilter.Items.Add(Row(name, filterImage));
			form.AddToolStripFilterButton(FilterGroup, CommandNew, Bitmap(Color.SeaGreen), "Neu", "Neuer Filter", -1, false);
			form.AddToolStripFilterButton(FilterGroup, CommandEdit, Bitmap(Color.Goldenrod), "Bearbeiten", "Filter bearbeiten", -1, false);
			form.AddToolStripFilterButton(FilterGroup, CommandDelete, Bitmap(Color.Firebrick), "Löschen", "Filter löschen", -1, false);
			form.AddToolStripFilterButton(FilterGroup, CommandActive, Bitmap(Color.MediumPurple), "Aktiv", "Filter aktiv", 1, false);
			form.SetToolStripFilterItemEnabled(FilterGroup, CommandDelete, filters.Length > 0);
			form.ShowToolStripFilterGroup(FilterGroup);
			Program.SubscribeAll(form);
			return form;
		}

		/// <summary>A tree row with an image and a text.</summary>
		private static UserControlElementTreeMgrDefaultItemData Row(string text, int image)
		{
			var row = new UserControlElementTreeMgrDefaultItemData { TextCount = 1, ImageCount = 1 };
			row.GetTextItem(0).Text = text;
			row.GetImageItem(0).ImageIndex = image;
			return row;
		}

		private static int Add(string name, Color color)
		{
			using (Bitmap bitmap = Bitmap(color))
				return utilUIDotNet.utilUI.ResourceImageList.AddBitmap(name, bitmap, Color.Magenta, false);
		}

		/// <summary>A 16x16 image: a square of the colour on a transparent (magenta) ground.</summary>
		private static Bitmap Bitmap(Color color)
		{
			var bitmap = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.Magenta);
				using (var brush = new SolidBrush(color))
					g.FillRectangle(brush, 2, 2, 12, 12);
			}
			bitmap.MakeTransparent(Color.Magenta);
			return bitmap;
		}
	}
}
