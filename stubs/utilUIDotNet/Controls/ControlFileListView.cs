// Stand-in for the maker's file list with thumbnails (the library can't be had): only the members cadUIDotNet uses.
// It lists the files of FolderName that match FileFilter (patterns such as "*.abc;*.xyz"; empty for all files), or the
// files LoadItems is handed, skipping those OnValidateFile rejects. Each item shows the file name under a blank
// thumbnail (the thumbnails of the CAD program's drawings can't be read here), its Tag is the file's path and its
// tooltip the text OnSetToolTipText gives.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace utilUIDotNet.Controls
{
	public class ControlFileListView : ListView
	{
		public delegate void SetToolTipTextEventHandler(ControlFileListView item, string file, out string text);
		public delegate void ValidateFileEventHandler(string file, out bool isValid);

		/// <summary>Asks for the tooltip of each file as it is listed.</summary>
		public event SetToolTipTextEventHandler OnSetToolTipText;
		/// <summary>Asks whether each file may be listed.</summary>
		public event ValidateFileEventHandler OnValidateFile;

		private string folderName = "";
		private List<string> files = new List<string>();
		private int thumbNailSize = 80;
		private Color thumbBorderColor = Color.Gray;

		public ControlFileListView()
		{
			View = View.LargeIcon;
			LargeImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
			ThumbNailSize = thumbNailSize;
		}

		/// <summary>While false, the list is not loaded.</summary>
		public bool CanLoad { get; set; } = true;

		public string FileFilter { get; set; } = "";

		/// <summary>Setting it lists the folder's files; an empty name or a missing folder lists none.</summary>
		public string FolderName
		{
			get { return folderName; }
			set
			{
				folderName = value ?? "";
				ReLoadItems();
			}
		}

		/// <summary>Width and height of the thumbnails in pixels.</summary>
		public int ThumbNailSize
		{
			get { return thumbNailSize; }
			set
			{
				thumbNailSize = Math.Max(1, Math.Min(256, value));
				LargeImageList.ImageSize = new Size(thumbNailSize, thumbNailSize);
				ReLoadItems();
			}
		}

		public Color ThumbBorderColor
		{
			get { return thumbBorderColor; }
			set { thumbBorderColor = value; ReLoadItems(); }
		}

		/// <summary>Kept for the layout of the icons; the list view places them itself.</summary>
		public Size Spacing { get; set; }

		/// <summary>Lists the given files instead of a folder's.</summary>
		public void LoadItems(List<string> fileNames)
		{
			folderName = "";
			files = new List<string>(fileNames ?? new List<string>());
			Fill(files);
		}

		/// <summary>Lists the folder's files again, or the files last given to LoadItems.</summary>
		public void ReLoadItems()
		{
			if (folderName.Length > 0)
				Fill(FolderFiles());
			else
				Fill(files);
		}

		/// <summary>The list is filled at once, so nothing is left for idle time.</summary>
		public void OnIdle()
		{
		}

		private List<string> FolderFiles()
		{
			var found = new List<string>();
			if (!Directory.Exists(folderName))
				return found;
			string[] patterns = (FileFilter ?? "").Split(new[] { ';', ',', '|', ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (patterns.Length == 0)
				patterns = new[] { "*" };
			try
			{
				foreach (string pattern in patterns)
					foreach (string file in Directory.GetFiles(folderName, pattern))
						if (!found.Contains(file))
							found.Add(file);
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
			}
			found.Sort(StringComparer.CurrentCultureIgnoreCase);
			return found;
		}

		private void Fill(List<string> fileNames)
		{
			if (!CanLoad)
				return;
			BeginUpdate();
			Items.Clear();
			LargeImageList.Images.Clear();
			LargeImageList.Images.Add(Thumbnail());
			foreach (string file in fileNames)
			{
				bool isValid = true;
				OnValidateFile?.Invoke(file, out isValid);
				if (!isValid)
					continue;
				string text = "";
				OnSetToolTipText?.Invoke(this, file, out text);
				Items.Add(new ListViewItem(Path.GetFileName(file), 0) { Tag = file, ToolTipText = text ?? "" });
			}
			EndUpdate();
		}

		private Bitmap Thumbnail()
		{
			var bitmap = new Bitmap(thumbNailSize, thumbNailSize);
			using (Graphics g = Graphics.FromImage(bitmap))
			using (var pen = new Pen(thumbBorderColor))
			{
				g.Clear(Color.White);
				g.DrawRectangle(pen, 0, 0, thumbNailSize - 1, thumbNailSize - 1);
			}
			return bitmap;
		}
	}
}
