// Stand-in for the maker's shared image list (the library can't be had): only the members cadUIDotNet uses.
// Images are kept by name; a name that is asked for but was never added is a blank placeholder of the asked size.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace utilUIDotNet.Util
{
	public class ResourceImageList
	{
		private readonly Dictionary<string, int> indexByName = new Dictionary<string, int>();

		public ImageList ImageList { get; } = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };

		/// <summary>Adds the named image of the library's art; art that is not here is a blank placeholder.</summary>
		public int AddResource(string name, Color transparent)
		{
			if (indexByName.TryGetValue(name, out int index))
				return index;
			return AddBitmap(name, new Bitmap(ImageList.ImageSize.Width, ImageList.ImageSize.Height), transparent, false);
		}

		public int AddBitmap(string name, Bitmap bitmap, Color transparent, bool replace)
		{
			if (indexByName.TryGetValue(name, out int index))
			{
				if (replace)
				{
					ImageList.Images[index] = bitmap;
					images[index] = bitmap;
				}
				return index;
			}
			var copy = new Bitmap(bitmap);
			copy.MakeTransparent(transparent);
			ImageList.Images.Add(name, copy);
			index = ImageList.Images.Count - 1;
			indexByName[name] = index;
			images.Add(copy);
			return index;
		}

		/// <summary>Adds the named image at the asked size; art that is not here is a blank placeholder of that size.</summary>
		public int AddResource(string name, int width, int height, Color transparent)
		{
			if (indexByName.TryGetValue(name, out int index))
				return index;
			return AddBitmap(name, new Bitmap(width, height), transparent, false);
		}

		/// <summary>The image of that index at the size it was added with; null for an index that is not in the list.</summary>
		public Image this[int index] => GetImage(index);

		/// <summary>A copy of the named image; art that is not here is a blank placeholder.</summary>
		public Bitmap GetBitmap(string name, Color transparent)
		{
			return new Bitmap(this[AddResource(name, transparent)]);
		}

		/// <summary>Adds an image that has no name; returns its index.</summary>
		public int AddBitmap(Bitmap bitmap, Color transparent)
		{
			var copy = new Bitmap(bitmap);
			copy.MakeTransparent(transparent);
			ImageList.Images.Add(copy);
			images.Add(copy);
			return ImageList.Images.Count - 1;
		}

		/// <summary>The image of that index in the size it was added in; the list itself holds it at ImageSize.</summary>
		private readonly List<Image> images = new List<Image>();

		public Image GetImage(int index)
		{
			return index >= 0 && index < images.Count ? images[index] : null;
		}

		/// <summary>The index of the named image, -1 when it is not in the list.</summary>
		public int IndexOf(string name)
		{
			return indexByName.TryGetValue(name, out int index) ? index : -1;
		}

		/// <summary>Adds the named image at the asked size (square); art that is not here is a blank placeholder of that size.</summary>
		public int AddResource(string name, int size, Color transparent)
		{
			return AddResource(name, size, size, transparent);
		}
	}
}
