// Stand-in for the maker's element framework (the library can't be had): a scrolling list of rows (a tree or a
// table) whose rows are item data, each shown by an item control that the element makes (or reuses) for the
// row's kind of control. It selects and activates rows, shows the element menu over its background and the item
// menu over a row, runs the chosen menu entry (the item, then the element, else a callback to the host) and hands
// callbacks to its owner. Only the members cadUIDotNet uses.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CutilDotNet.Util;
using utilUIDotNet.Util;

namespace utilUIDotNet.UserControls
{
	/// <summary>Callback arguments that name the element they come from.</summary>
	public class ElementCallbackArgs : DotNetCallbackArgs
	{
		public ElementCallbackArgs(UserControlElement element)
		{
			Element = element;
			AddParam(new DotNetCallbackArgsParamString("Element", element?.Name ?? "", 256));
		}

		public UserControlElement Element { get; }
	}

	public class UserControlElement : UserControlBase
	{
		/// <summary>A menu entry that neither the item nor the element ran: its Tag is the command, ItemData the row (null over the background).</summary>
		public class MenuCommandEventArgs : UserControlElementItem.ItemEventArgs
		{
			public MenuCommandEventArgs(UserControlElement element, UserControlElementItemData itemData, ToolStripDropDownItem menuItem)
				: base(element)
			{
				ItemData = itemData;
				MenuItem = menuItem;
				Command = menuItem.Tag;
				if (Command is string text)
					AddParam(new DotNetCallbackArgsParamString("Command", text, 256));
				else
					AddParam(new DotNetCallbackArgsParamInt32("Command", Convert.ToInt32(Command)));
				if (itemData != null && itemData.TextCount > 0)
					AddParam(new DotNetCallbackArgsParamString("Item", itemData.GetTextItem(0).Text, 256));
			}

			public object Command { get; }
			public ToolStripDropDownItem MenuItem { get; }
			public UserControlElementItemData ItemData { get; }
		}

		/// <summary>The element that showed the last menu; only it runs the entry chosen there (elements share menus).</summary>
		[ThreadStatic]
		private static UserControlElement menuOwner;
		private UserControlElementItemData menuItemData;
		private ContextMenuStrip contextMenuStripElement;
		private ContextMenuStrip contextMenuStripElementItem;
		private readonly Dictionary<string, Stack<UserControlElementItem>> freeControls = new Dictionary<string, Stack<UserControlElementItem>>();
		private List<UserControlElementItemData> shownItems = new List<UserControlElementItemData>();
		private UserControlElementItemData selectedItem;
		private UserControlElementItemData activeItem;
		private bool updating;
		private bool layingOut;
		internal bool scrollX = true;
		internal bool scrollY = true;

		/// <summary>Raised for every callback of the element or its items.</summary>
		public event DotNetCallbackEventHandler ElementCallback;

		public UserControlElement()
		{
			AutoScroll = true;
			ImageList = utilUI.ResourceImageList;
		}

		/// <summary>The images the rows' image items index.</summary>
		public ResourceImageList ImageList { get; set; }
		public int ContextMenuStripCount { get; set; }
		public bool MultiSelect { get; set; }
		public uint Version { get; set; }
		public bool UpdateStyle { get; set; }
		/// <summary>The element takes the height of its rows.</summary>
		public bool AutoHeight { get; set; }

		public float FontSize
		{
			get { return Font.Size; }
			set { Font = new Font(Font.FontFamily, value, Font.Style); }
		}

		/// <summary>While true, changes of the rows are not laid out; setting it false lays out and updates all rows.</summary>
		public bool Updating
		{
			get { return updating; }
			set
			{
				updating = value;
				if (!value)
					LayoutItems(null, true);
			}
		}

		/// <summary>Shown by a right click on the element's background.</summary>
		protected ContextMenuStrip ContextMenuStripElement
		{
			get { return contextMenuStripElement; }
			set
			{
				if (contextMenuStripElement != contextMenuStripElementItem)
					HookMenu(contextMenuStripElement, false);
				contextMenuStripElement = value;
				HookMenu(value, true);
			}
		}

		/// <summary>Shown by a right click on a row.</summary>
		protected ContextMenuStrip ContextMenuStripElementItem
		{
			get { return contextMenuStripElementItem; }
			set
			{
				if (contextMenuStripElementItem != contextMenuStripElement)
					HookMenu(contextMenuStripElementItem, false);
				contextMenuStripElementItem = value;
				HookMenu(value, true);
			}
		}

		/// <summary>Hands the arguments to the element's owner; true when it handled them.</summary>
		public bool Callback(ElementCallbackArgs args)
		{
			ElementCallback?.Invoke(this, args);
			return args.Handled;
		}

		/// <summary>Runs a chosen menu entry; false sends it to the host.</summary>
		public virtual bool ExecuteToolStripDropDownItem(ToolStripDropDownItem toolStripDropDownItem)
		{
			return false;
		}

		/// <summary>Makes the selected row the active one: the active row is deactivated, the selected one activated.</summary>
		public void ActivateSelectedItem()
		{
			ActivateItem(selectedItem);
		}

		internal void ActivateItem(UserControlElementItemData item)
		{
			if (item == activeItem)
				return;
			UserControlElementItemData old = activeItem;
			activeItem = item;
			if (old != null)
			{
				old.DeactivateItem();
				old.Control?.Invalidate();
			}
			if (item != null && !item.SetActivateItem(0))
				activeItem = null;
			item?.Control?.Invalidate();
		}

		internal UserControlElementItemData ActiveItem => activeItem;
		internal ContextMenuStrip ItemContextMenu => contextMenuStripElementItem;

		internal void SelectItem(UserControlElementItemData itemData)
		{
			if (!MultiSelect || (ModifierKeys & Keys.Control) == 0)
			{
				foreach (UserControlElementItemData item in shownItems)
					if (item != itemData && item.Selected)
						item.Selected = false;
				if (selectedItem != null && selectedItem != itemData)
					selectedItem.Selected = false;
			}
			selectedItem = itemData;
			itemData.Selected = true;
			if (itemData.Control != null && itemData.Control.Parent == this)
				ScrollControlIntoView(itemData.Control);
		}

		/// <summary>Selects the shown row step rows away from the given one.</summary>
		internal void MoveSelection(UserControlElementItemData itemData, int step)
		{
			int index = shownItems.IndexOf(itemData) + step;
			if (index < 0 || index >= shownItems.Count || shownItems.IndexOf(itemData) < 0)
				return;
			SelectItem(shownItems[index]);
			shownItems[index].Control?.Focus();
		}

		internal void ShowContextMenu(ContextMenuStrip contextMenuStrip, UserControlElementItemData itemData, Point screenPosition)
		{
			menuOwner = this;
			menuItemData = itemData;
			contextMenuStrip.Show(screenPosition);
		}

		/// <summary>The rows to show, in order.</summary>
		internal virtual IEnumerable<UserControlElementItemData> VisibleItems()
		{
			return Enumerable.Empty<UserControlElementItemData>();
		}

		internal virtual int ItemPosX(UserControlElementItemData itemData)
		{
			return 0;
		}

		internal virtual int TopOffset => 0;

		internal virtual void PaintItem(Graphics graphics, UserControlElementItem item)
		{
		}

		/// <summary>
		/// Binds a control to each row to show (reusing a free one of the row's kind or making one), places the
		/// rows one below the other and frees the controls of rows no longer shown. UpdateControl runs for rows
		/// just bound, rows whose size changed, the given row, or all rows.
		/// </summary>
		internal void LayoutItems(UserControlElementItemData updateItem, bool updateAll)
		{
			if (updating || layingOut)
				return;
			layingOut = true;
			SuspendLayout();
			try
			{
				List<UserControlElementItemData> items = VisibleItems().ToList();
				var itemSet = new HashSet<UserControlElementItemData>(items);
				foreach (UserControlElementItemData item in shownItems)
					if (!itemSet.Contains(item))
						FreeControl(item);
				Point scroll = AutoScrollPosition;
				int y = TopOffset;
				int right = 0;
				foreach (UserControlElementItemData item in items)
				{
					bool bound = item.Control == null || item.Control.Parent != this;
					if (bound)
						item.Bind(TakeControl(item.ControlType, item));
					int x = ItemPosX(item);
					int width = scrollX ? Math.Max(item.Size.Width, ClientSize.Width - x) : ClientSize.Width - x;
					var bounds = new Rectangle(x + scroll.X, y + scroll.Y, width, item.Size.Height);
					UserControlElementItem control = item.Control;
					bool sizeChanged = control.Size != bounds.Size;
					control.Bounds = bounds;
					control.Visible = true;
					if (bound || sizeChanged || updateAll || item == updateItem)
						control.DoUpdate(new UserControlElementItem.UpdateControlArgs(item, bound, sizeChanged));
					y += bounds.Height;
					right = Math.Max(right, x + item.Size.Width);
				}
				shownItems = items;
				AutoScrollMinSize = new Size(scrollX ? right : 0, scrollY ? y : 0);
				if (AutoHeight)
					Height = y + Height - ClientSize.Height;
			}
			finally
			{
				ResumeLayout(false);
				layingOut = false;
			}
		}

		private UserControlElementItem TakeControl(string controlType, UserControlElementItemData item)
		{
			if (freeControls.TryGetValue(controlType, out Stack<UserControlElementItem> free) && free.Count > 0)
				return free.Pop();
			UserControlElementItem control = item.NewControl();
			control.controlType = controlType;
			Controls.Add(control);
			return control;
		}

		private void FreeControl(UserControlElementItemData item)
		{
			UserControlElementItem control = item.Control;
			if (item == activeItem)
				activeItem = null;
			if (control == null || control.Parent != this)
				return;
			item.Unbind();
			control.Visible = false;
			if (!freeControls.TryGetValue(control.controlType, out Stack<UserControlElementItem> free))
				freeControls[control.controlType] = free = new Stack<UserControlElementItem>();
			free.Push(control);
		}

		private void HookMenu(ToolStrip menu, bool hook)
		{
			if (menu == null)
				return;
			foreach (ToolStripItem item in menu.Items)
			{
				item.Click -= MenuItem_Click;
				if (hook)
					item.Click += MenuItem_Click;
				if (item is ToolStripDropDownItem dropDownItem && dropDownItem.HasDropDownItems)
					HookMenu(dropDownItem.DropDown, hook);
			}
		}

		/// <summary>The entry chosen in a menu this element showed runs for the item, else the element, else goes to the host.</summary>
		private void MenuItem_Click(object sender, EventArgs e)
		{
			if (menuOwner != this || !(sender is ToolStripDropDownItem item) || item.HasDropDownItems)
				return;
			UserControlElementItemData itemData = menuItemData;
			bool executed = itemData?.Control != null && itemData.Control.ExecuteToolStripDropDownItem(item);
			if (!executed)
				executed = ExecuteToolStripDropDownItem(item);
			if (!executed)
				Callback(new MenuCommandEventArgs(this, itemData, item));
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right && contextMenuStripElement != null)
				ShowContextMenu(contextMenuStripElement, null, PointToScreen(e.Location));
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutItems(null, false);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Application.Idle += Application_Idle;
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			Application.Idle -= Application_Idle;
			base.OnHandleDestroyed(e);
		}

		private void Application_Idle(object sender, EventArgs e)
		{
			foreach (UserControlElementItemData item in shownItems.ToArray())
				item.Control?.Idle();
		}
	}

	/// <summary>Rows of an element; adding or removing rows lays the element out again.</summary>
	public class UserControlElementItemDataCollection<T> : Collection<T> where T : UserControlElementItemData
	{
		private readonly UserControlElement element;

		internal UserControlElementItemDataCollection(UserControlElement element)
		{
			this.element = element;
		}

		/// <summary>The element showing these rows.</summary>
		public virtual UserControlElement Element => element;

		protected override void InsertItem(int index, T item)
		{
			base.InsertItem(index, item);
			Attach(item, true);
			Element?.LayoutItems(null, false);
		}

		protected override void SetItem(int index, T item)
		{
			Attach(this[index], false);
			base.SetItem(index, item);
			Attach(item, true);
			Element?.LayoutItems(null, false);
		}

		protected override void RemoveItem(int index)
		{
			Attach(this[index], false);
			base.RemoveItem(index);
			Element?.LayoutItems(null, false);
		}

		protected override void ClearItems()
		{
			foreach (T item in this)
				Attach(item, false);
			base.ClearItems();
			Element?.LayoutItems(null, false);
		}

		internal virtual void Attach(T item, bool attach)
		{
			item.element = attach ? element : null;
		}
	}

	/// <summary>The rows of a tree, or the child rows of a tree row (ParentItem).</summary>
	public class UserControlElementTreeItemDataCollection : UserControlElementItemDataCollection<UserControlElementTreeItemData>
	{
		internal UserControlElementTreeItemDataCollection(UserControlElement element, UserControlElementTreeItemData parentItem)
			: base(element)
		{
			ParentItem = parentItem;
		}

		/// <summary>The row holding these child rows, null for the tree's own rows.</summary>
		public UserControlElementTreeItemData ParentItem { get; }

		public override UserControlElement Element => base.Element ?? ParentItem?.ParentElement;

		internal override void Attach(UserControlElementTreeItemData item, bool attach)
		{
			item.ParentCollection = attach ? this : null;
		}
	}

	/// <summary>An element showing its rows as a tree: the child rows of an expanded row follow it, indented per level.</summary>
	public class UserControlElementTree : UserControlElement
	{
		private readonly Dictionary<int, int> levelShiftings = new Dictionary<int, int>();
		private int levelShifting = 16;

		public UserControlElementTree()
		{
			Items = new UserControlElementTreeItemDataCollection(this, null);
		}

		public UserControlElementTreeItemDataCollection Items { get; }

		/// <summary>The indentation of each level, unless DefineLevelShifting gives that level its own.</summary>
		public int LevelShifting
		{
			get { return levelShifting; }
			set { levelShifting = value; LayoutItems(null, false); }
		}

		public bool EnabledTree { get; set; }
		public int ExtendStateClosedArrowImageIndex { get; set; }
		public int ExtendStateOpenArrowImageIndex { get; set; }

		public bool HorizontalScrollBarEnabled
		{
			get { return scrollX; }
			set { scrollX = value; LayoutItems(null, false); }
		}

		/// <summary>Gives the level (1: the tree's own rows) an indentation of its own.</summary>
		public void DefineLevelShifting(int level, int shifting)
		{
			levelShiftings[level] = shifting;
			LayoutItems(null, false);
		}

		/// <summary>The x of the row: posX plus the indentation of each of its levels.</summary>
		protected virtual int GetItemPosX(UserControlElementTreeItemData itemData, int posX)
		{
			for (int level = 1; level <= itemData.Level; level++)
				posX += levelShiftings.TryGetValue(level, out int shifting) ? shifting : levelShifting;
			return posX;
		}

		internal override int ItemPosX(UserControlElementItemData itemData)
		{
			return GetItemPosX((UserControlElementTreeItemData)itemData, 0);
		}

		internal override IEnumerable<UserControlElementItemData> VisibleItems()
		{
			return Items == null ? Enumerable.Empty<UserControlElementItemData>() : Flatten(Items);
		}

		private static IEnumerable<UserControlElementItemData> Flatten(UserControlElementTreeItemDataCollection items)
		{
			foreach (UserControlElementTreeItemData item in items)
			{
				yield return item;
				if (item.Expanded)
					foreach (UserControlElementItemData child in Flatten(item.Items))
						yield return child;
			}
		}
	}

	/// <summary>An element showing its rows one below the other, after the column header and the row header.</summary>
	public class UserControlElementTable : UserControlElement
	{
		public enum DockingPosition { Top, Bottom }

		private bool showGrid;

		public UserControlElementTable()
		{
			Items = new UserControlElementItemDataCollection<UserControlElementTableItemData>(this);
		}

		public UserControlElementItemDataCollection<UserControlElementTableItemData> Items { get; }

		public bool EnabledTable { get; set; }
		public DockingPosition ColumnPosition { get; set; }
		/// <summary>Height of the column header above the rows (shown with ShowColumns at the top).</summary>
		public int ColumnHeight { get; set; }
		/// <summary>Width of the row header left of the rows (shown with ShowRows).</summary>
		public int RowWidth { get; set; }
		public bool ShowColumns { get; set; }
		public bool ShowRows { get; set; }

		/// <summary>Draws a line below each row.</summary>
		public bool ShowGrid
		{
			get { return showGrid; }
			set { showGrid = value; Invalidate(true); }
		}

		public bool HorizontalScrollEnabled
		{
			get { return scrollX; }
			set { scrollX = value; LayoutItems(null, false); }
		}

		public bool VerticalScrollEnabled
		{
			get { return scrollY; }
			set { scrollY = value; LayoutItems(null, false); }
		}

		internal override IEnumerable<UserControlElementItemData> VisibleItems()
		{
			return Items ?? Enumerable.Empty<UserControlElementItemData>();
		}

		internal override int ItemPosX(UserControlElementItemData itemData)
		{
			return ShowRows ? RowWidth : 0;
		}

		internal override int TopOffset => ShowColumns && ColumnPosition == DockingPosition.Top ? ColumnHeight : 0;

		internal override void PaintItem(Graphics graphics, UserControlElementItem item)
		{
			if (showGrid)
				graphics.DrawLine(SystemPens.ControlLight, 0, item.ClientSize.Height - 1, item.ClientSize.Width, item.ClientSize.Height - 1);
		}
	}
}
