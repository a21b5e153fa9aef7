// Stand-in for the maker's element framework (the library can't be had): the data behind one row of an element.
// It holds the row's text, image and splitter items, its size and state, and makes and loads the row's control
// when the element shows the row. Only the members cadUIDotNet uses.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace utilUIDotNet.UserControls
{
	public class UserControlElementItemData
	{
		/// <summary>An image of the element's image list drawn in the row, with overlay images on top of it.</summary>
		public class ImageItem
		{
			private readonly UserControlElementItemData owner;
			private int imageIndex = -1;

			internal ImageItem(UserControlElementItemData owner)
			{
				this.owner = owner;
				Size = utilUI.DpiScale.ScaledSize(new Size(16, 16));
				ToolTipText = "";
			}

			/// <summary>-1 shows no image.</summary>
			public int ImageIndex
			{
				get { return imageIndex; }
				set { imageIndex = value; owner.Invalidate(); }
			}

			public int Left { get; set; }
			public int Top { get; set; }
			public Size Size { get; set; }
			public string ToolTipText { get; set; }
			internal List<int> Overlays { get; } = new List<int>();
			internal Rectangle Bounds => new Rectangle(Left, Top, Size.Width, Size.Height);

			public void AddOverlay(int imageIndex)
			{
				Overlays.Add(imageIndex);
				owner.Invalidate();
			}

			public void ClearOverlays()
			{
				Overlays.Clear();
				owner.Invalidate();
			}
		}

		/// <summary>A text drawn in the row; an empty colour or no font means the control's.</summary>
		public class TextItem
		{
			private readonly UserControlElementItemData owner;
			private string text = "";
			private Color textColor;
			private Font font;

			internal TextItem(UserControlElementItemData owner)
			{
				this.owner = owner;
			}

			public string Text
			{
				get { return text; }
				set { text = value ?? ""; owner.Invalidate(); }
			}

			public Color TextColor
			{
				get { return textColor; }
				set { textColor = value; owner.Invalidate(); }
			}

			public Font Font
			{
				get { return font; }
				set { font = value; owner.Invalidate(); }
			}

			public int Left { get; set; }
			public int Top { get; set; }
			public int Height => UsedFont.Height;
			internal int Width => TextRenderer.MeasureText(text, UsedFont, Size.Empty, TextFormatFlags.NoPadding).Width;
			internal Font UsedFont => font ?? owner.Control?.Font ?? utilUI.Fonts.DefaultFont;
			internal Rectangle Bounds => new Rectangle(Left, Top, Width, Height);
		}

		/// <summary>A vertical dividing line of the row at Left.</summary>
		public class VSplitterItem
		{
			public int Left { get; set; }
		}

		/// <summary>The tooltip of the row: filled by the control, shown at a control.</summary>
		public class ToolTipItem
		{
			[System.ThreadStatic]
			private static ToolTip toolTip;
			private Control shownOn;

			public string ToolTipText { get; set; } = "";
			public bool ShowToolTip { get; set; }

			public void ResetToolTip()
			{
				ToolTipText = "";
				ShowToolTip = false;
				if (shownOn != null && toolTip != null)
					toolTip.Hide(shownOn);
				shownOn = null;
			}

			/// <summary>Shows the text below the screen position over the control, or hides the tip when there is nothing to show.</summary>
			public void SetToolTip(Control control, Point screenPosition)
			{
				if (!ShowToolTip || string.IsNullOrEmpty(ToolTipText))
				{
					ResetToolTip();
					return;
				}
				if (toolTip == null)
					toolTip = new ToolTip();
				Point p = control.PointToClient(screenPosition);
				toolTip.Show(ToolTipText, control, p.X, p.Y + utilUI.DpiScale.ScaledValue(20));
				shownOn = control;
			}
		}

		private const int ImageSpaceX = 4;
		private readonly List<TextItem> textItems = new List<TextItem>();
		private readonly List<ImageItem> imageItems = new List<ImageItem>();
		private readonly List<VSplitterItem> vSplitterItems = new List<VSplitterItem>();
		private UserControlElementItem control;
		private bool selected;
		private bool highlighted;
		internal UserControlElement element;

		public UserControlElementItemData()
		{
			Size = new Size(utilUI.DpiScale.ScaledValue(100), utilUI.DpiScale.ScaledValue(20));
			Enabled = true;
			Selectable = true;
			Highlightable = true;
			Emphasizable = true;
			ToolTip = new ToolTipItem();
		}

		/// <summary>The element that shows this row; a sub-item uses the element of its Parent.</summary>
		public UserControlElement ParentElement => GetParentElement();

		/// <summary>The item data this one is a part of, or null for a row of the element.</summary>
		public UserControlElementItemData Parent { get; set; }

		/// <summary>The control showing this data, null while it is not shown.</summary>
		public UserControlElementItem Control => control;

		public Size Size { get; set; }
		public bool Enabled { get; set; }
		public bool Selectable { get; set; }
		public bool Highlightable { get; set; }
		public ToolTipItem ToolTip { get; }
		internal bool Emphasizable { get; private set; }

		public bool Selected
		{
			get { return selected; }
			set { selected = value; Invalidate(); }
		}

		public bool Highlighted
		{
			get { return highlighted; }
			set { highlighted = value; Invalidate(); }
		}

		public int TextCount
		{
			get { return textItems.Count; }
			set { Resize(textItems, value, () => new TextItem(this)); }
		}

		public int ImageCount
		{
			get { return imageItems.Count; }
			set { Resize(imageItems, value, () => new ImageItem(this)); }
		}

		public int VSplitterCount
		{
			get { return vSplitterItems.Count; }
			set { Resize(vSplitterItems, value, () => new VSplitterItem()); }
		}

		public TextItem GetTextItem(int index)
		{
			return textItems[index];
		}

		public ImageItem GetImageItem(int index)
		{
			return imageItems[index];
		}

		public VSplitterItem GetVSplitterItem(int index)
		{
			return vSplitterItems[index];
		}

		/// <summary>False keeps the control from painting the selection and the highlight.</summary>
		public void SetEmphasizable(bool emphasizable)
		{
			Emphasizable = emphasizable;
			Invalidate();
		}

		/// <summary>Hands the arguments to the element's owner; true when it handled them.</summary>
		public bool Callback(ElementCallbackArgs args)
		{
			UserControlElement parentElement = ParentElement;
			return parentElement != null && parentElement.Callback(args);
		}

		/// <summary>Brings the control up to date with the data (its size, then its UpdateControl).</summary>
		public void Update()
		{
			if (control == null)
				return;
			UserControlElement parentElement = ParentElement;
			if (parentElement != null && control.Parent == parentElement)
				parentElement.LayoutItems(this, false);
			else
				control.DoUpdate(new UserControlElementItem.UpdateControlArgs(this, false, false));
		}

		/// <summary>Update, then repaints the control at once.</summary>
		public void Refresh()
		{
			Update();
			control?.Refresh();
		}

		public void SelectItemNow()
		{
			ParentElement?.SelectItem(this);
		}

		/// <summary>Activates the control after the given time (0: at once); false when there is no control to activate.</summary>
		public virtual bool SetActivateItem(long milliseconds)
		{
			if (control == null)
				return false;
			if (milliseconds <= 0)
			{
				control.Activate();
				return true;
			}
			var timer = new Timer { Interval = (int)milliseconds };
			timer.Tick += (sender, e) =>
			{
				timer.Dispose();
				if (control != null && ParentElement?.ActiveItem == this)
					control.Activate();
			};
			timer.Start();
			return true;
		}

		/// <summary>Called when the activation moves away from this item.</summary>
		public virtual void DeactivateItem()
		{
		}

		/// <summary>Called to end what the control is doing with the item (save: keep what was entered).</summary>
		public virtual void RestoreItem(bool save)
		{
		}

		/// <summary>The kind of control: controls of one kind are reused for any data of that kind.</summary>
		protected virtual string GetControlType()
		{
			return typeof(UserControlElementItem).Name;
		}

		protected virtual UserControlElementItem GenerateControl()
		{
			return new UserControlElementItem();
		}

		/// <summary>Transfers the data to the control just bound to it.</summary>
		protected virtual void LoadControl()
		{
		}

		/// <summary>Places the shown images from posX on, centred in the height; returns the x after them.</summary>
		protected virtual int SetImagePosition(int ImageSpaceX, int posX)
		{
			foreach (ImageItem imageItem in imageItems)
			{
				if (imageItem.ImageIndex < 0)
					continue;
				imageItem.Left = posX;
				imageItem.Top = (Size.Height - imageItem.Size.Height) / 2;
				posX += imageItem.Size.Width + ImageSpaceX;
			}
			return posX;
		}

		internal virtual UserControlElement GetParentElement()
		{
			return element ?? Parent?.ParentElement;
		}

		internal string ControlType => GetControlType();

		internal UserControlElementItem NewControl()
		{
			return GenerateControl();
		}

		internal void Bind(UserControlElementItem itemControl)
		{
			control = itemControl;
			itemControl.itemData = this;
			LoadControl();
		}

		internal void Unbind()
		{
			if (control != null)
				control.itemData = null;
			control = null;
		}

		/// <summary>Places the images, then the texts one after another.</summary>
		internal void Arrange()
		{
			int posX = SetImagePosition(ImageSpaceX, ImageSpaceX);
			foreach (TextItem textItem in textItems)
			{
				textItem.Left = posX;
				textItem.Top = (Size.Height - textItem.Height) / 2;
				posX += textItem.Width + ImageSpaceX;
			}
		}

		internal IEnumerable<ImageItem> ImageItems => imageItems;
		internal IEnumerable<TextItem> TextItems => textItems;
		internal IEnumerable<VSplitterItem> VSplitterItems => vSplitterItems;

		private void Invalidate()
		{
			control?.Invalidate();
		}

		private static void Resize<T>(List<T> items, int count, System.Func<T> create)
		{
			while (items.Count < count)
				items.Add(create());
			if (items.Count > count)
				items.RemoveRange(count, items.Count - count);
		}
	}

	/// <summary>A row of a tree: it holds its child rows and shows them while Expanded.</summary>
	public class UserControlElementTreeItemData : UserControlElementItemData
	{
		private bool expanded;

		public UserControlElementTreeItemData()
		{
			Items = new UserControlElementTreeItemDataCollection(null, this);
		}

		public UserControlElementTreeItemDataCollection Items { get; }

		/// <summary>The collection holding this row (the tree's Items or the Items of the parent row).</summary>
		public UserControlElementTreeItemDataCollection ParentCollection { get; internal set; }

		public bool Expanded
		{
			get { return expanded; }
			set
			{
				if (expanded != value)
				{
					expanded = value;
					ParentElement?.LayoutItems(null, false);
				}
			}
		}

		/// <summary>1 for a row of the tree's Items, one more per parent row.</summary>
		public int Level => ParentCollection?.ParentItem == null ? 1 : ParentCollection.ParentItem.Level + 1;

		internal override UserControlElement GetParentElement()
		{
			return ParentCollection?.Element ?? base.GetParentElement();
		}
	}

	/// <summary>A row of a table.</summary>
	public class UserControlElementTableItemData : UserControlElementItemData
	{
		public int DefaultHeight { get; set; }
		public int MinimumWidth { get; set; }
	}
}
