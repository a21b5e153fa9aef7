/*
 * Shows the host program's toolbars in a grouped, checkable list and lists the commands of the
 * selected one. Every user action goes to the host through one ToolbarCustomizeEvent: apply,
 * reset, new, import, export, check, select and search. The ArgsID parameter in the event args
 * tells these actions apart. The host fills the data with AddToolbar, UpdateToolbar and
 * AddToolbarItem, and UpdateControls then rebuilds the list, linking each Toolbar to its list item
 * through Tag and Parent. Commands come from one shared pool, so each name, tooltip and symbol
 * combination has a single object. Search waits for a pause: TextChanged sets a deadline, and
 * OnIdle runs SearchNode once that deadline has passed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CutilDotNet.Translation;
using CutilDotNet.Util;
using utilUIDotNet.Controls;
using utilUIDotNet.Controls.Basic;
using utilUIDotNet.Util;
using static utilUIDotNet.utilUI;

namespace cadUIDotNet.Dialogs.Customize
{
	public class UserControlCustomizePageToolbar : utilUIDotNet.UserControls.UserControlBase
	{
		#region private class Toolbar
		/// <summary>
		/// Model of one toolbar entry. A palette of -1 means not loaded, which sets the check box
		/// state and decides whether selecting it asks the host. An id of -1 marks a toolbar that
		/// UpdateToolbar appended.
		/// </summary>
		private class Toolbar
		{
			private int id;    // id of toolbar
			private int palette;
			private string name;
			private string toolTip;
			private bool visible;
			private bool locked;
			private ToolbarType type;
			/// <summary>
			/// The list item that UpdateControls built for this toolbar. It is null until the first
			/// rebuild, and MakeToolbarVisible and SearchNodeSelect do nothing with a null value
			/// here.
			/// </summary>
			private ListViewItem parent;
			/// <summary>
			/// Holds references into the shared commandItems pool, so one ToolbarCommand object can
			/// sit on several toolbars at once.
			/// </summary>
			private List<ToolbarCommand> items;

			#region public properties
			public int Id
			{
				get => id;
				set => id = value;
			}
			public int Palette
			{
				get => palette;
				set => palette = value;
			}
			public string Name
			{
				get => name;
				set => name = value;
			}
			public string ToolTip
			{
				get => toolTip;
				set => toolTip = value;
			}
			public ToolbarType Type
			{
				get => type;
				set => type = value;
			}
			public bool Visible
			{
				get => visible;
				set => visible = value;
			}
			public bool Locked
			{
				get => locked;
				set => locked = value;
			}
			/// <summary>
			/// True only for the id -1 that UpdateToolbar assigns to appended toolbars; this is
			/// independent of Type.
			/// </summary>
			public bool IsUser => id == -1;
			/// <summary>
			/// Palette 0 or above counts as loaded; the first constructor sets -1, so toolbars
			/// built with it start unloaded and unchecked.
			/// </summary>
			public bool IsLoaded => palette > -1;
			public ListViewItem Parent
			{
				get => parent;
				set => parent = value;
			}
			public List<ToolbarCommand> Items
			{
				get
				{
					// Created on first access, so callers can use Items without a null check.
					if (items == null)
						items = new List<ToolbarCommand>();
					return items;
				}
			}
			#endregion

			#region public constructor
			public Toolbar(int id, string name, string toolTip, ToolbarType type)
			{
				parent = null;
				palette = -1;
				this.id = id;
				this.name = name;
				this.toolTip = toolTip;
				this.type = type;
				this.visible = false;
				this.locked = false;
				items = null;
			}

			public Toolbar(int id, int palette, string name, string toolTip, ToolbarType type, bool isVisible, bool isLocked)
			{
				parent = null;
				this.palette = palette;
				this.id = id;
				this.name = name;
				this.toolTip = toolTip;
				this.type = type;
				this.visible = isVisible;
				this.locked = isLocked;
				items = null;
			}
			#endregion
		}
		#endregion

		#region public class ArgsID
		/// <summary>
		/// Action codes sent as the "ArgsID" Int32 parameter of every event args object, so one
		/// handler can tell the actions apart.
		/// </summary>
		public class ArgsID
		{ 
			public const int Apply = 0;
			public const int ResetAll = 1;
			public const int ToolbarChanged = 2;
			public const int ToolbarSelected = 3;
			public const int ToolbarNew = 4;
			public const int ToolbarLoad = 5;
			public const int ToolbarSave = 6;
			public const int Search = 7;
		}
		#endregion

		#region public enum ToolbarType
		public enum ToolbarType
		{
			System = 0,
			Tool = 1,
			User = 2
		}
		#endregion

		#region public class ToolbarCommand
		public class ToolbarCommand
		{
			private string name;
			private string toolTip;
			/// <summary>
			/// Native bitmap handle; IntPtr.Zero means no image, and AddCommand then adds the row
			/// without an icon.
			/// </summary>
			private nint symbol;

			#region public properties
			public string Name
			{
				get => name;
				set => name = value;
			}
			public string ToolTip
			{
				get => toolTip;
				set => toolTip = value;
			}
			public nint Symbol
			{
				get => symbol;
				set => symbol = value;
			}
			#endregion

			#region public constructor
			public ToolbarCommand()
			{
				name = "";
				toolTip = "";
				symbol = IntPtr.Zero;
			}
			public ToolbarCommand(string name, string toolTip, nint symbol)
			{
				this.name = name;
				this.toolTip = toolTip;
				this.symbol = symbol;
			}
			#endregion
		}
		#endregion

		#region private class SearchItem
		/// <summary>
		/// One search hit. Command is null when the toolbar name matched but its first command did
		/// not.
		/// </summary>
		private class SearchItem
		{
			private Toolbar toolbar;
			private ToolbarCommand command;

			#region public properties
			public Toolbar Toolbar
			{
				get => toolbar;
				set => toolbar = value;
			}
			public ToolbarCommand Command
			{
				get => command;
				set => command = value;
			}
			#endregion

			#region public constructor
			public SearchItem(Toolbar toolbar, ToolbarCommand command)
			{
				this.toolbar = toolbar;
				this.command = command;
			}
			#endregion
		}
		#endregion

		#region public class ToolbarCustomEventArgs
		/// <summary>
		/// Base args carrying only ArgsID. Apply, ResetAll, ToolbarNew, ToolbarLoad and Search use
		/// it directly, and Handled is read back after Apply and ToolbarSelected.
		/// </summary>
		public class ToolbarCustomEventArgs : DotNetCallbackArgs
		{
			public ToolbarCustomEventArgs(int callbackArgsID) : base()
			{
				AddParam(new DotNetCallbackArgsParamInt32("ArgsID", callbackArgsID));
			}
		}
		#endregion
		#region public class ToolbarEventArgs
		public class ToolbarEventArgs : ToolbarCustomEventArgs
		{
			public ToolbarEventArgs(int callbackArgsID, int id, int palette) : base(callbackArgsID)
			{
				// Parameters are appended in order, so a handler sees ArgsID, Id, Palette, then
				// any subclass extras.
				AddParam(new DotNetCallbackArgsParamInt32("Id", id));
				AddParam(new DotNetCallbackArgsParamInt32("Palette", palette));
			}
		}
		#endregion
		#region public class ToolbarChangedEventArgs
		public class ToolbarChangedEventArgs : ToolbarEventArgs
		{
			public ToolbarChangedEventArgs(int id, int palette, bool isChecked, bool isVisible)
									  : base(ArgsID.ToolbarChanged, id, palette)
			{
				// IsChecked is the check state after the click; IsVisible is the stored Visible
				// flag, which this control never changes on a click.
				AddParam(new DotNetCallbackArgsParamBool("IsChecked", isChecked));
				AddParam(new DotNetCallbackArgsParamBool("IsVisible", isVisible));
			}
		}
		#endregion
		#region public class ToolbarSelectedEventArgs
		public class ToolbarSelectedEventArgs : ToolbarEventArgs
		{
			public ToolbarSelectedEventArgs(int id, int palette, int index)
									  : base(ArgsID.ToolbarSelected, id, palette)
			{
				// Index is the row position in the toolbar list, not the toolbar id.
				AddParam(new DotNetCallbackArgsParamInt32("Index", index));
			}
		}
		#endregion
		#region public class ToolbarExportEventArgs
		public class ToolbarExportEventArgs : ToolbarEventArgs
		{
			/// <summary>
			/// Export reuses the ToolbarSave action code.
			/// </summary>
			public ToolbarExportEventArgs(int id, int palette) : base(ArgsID.ToolbarSave, id, palette)
			{
			}
		}
		#endregion

		#region private Attributes
		/// <summary>
		/// Positions in this list are the indices that AddToolbar returns and that AddToolbarItem,
		/// RemoveToolbarItems and GetToolbarVisibility take.
		/// </summary>
		private List<Toolbar> toolbarItems;
		/// <summary>
		/// Pool of distinct commands, shared across toolbars by AddToolbarItem.
		/// </summary>
		private List<ToolbarCommand> commandItems;
		private OpenFileDialog openFileDialogAccelerator;
		private SaveFileDialog saveFileDialogAccelerator;
		private ResourceImageList imageList;
		private int imageIndexNew;
		private int imageIndexSave;
		private int imageIndexLoad;
		/// <summary>
		/// Set while UpdateControls rebuilds the list, so ItemChecked and SelectedIndexChanged
		/// ignore the events raised by adding pre-checked items.
		/// </summary>
		private bool supsendedCB;
		/// <summary>
		/// Deadline for the delayed search; DateTime.MaxValue means no search is pending.
		/// </summary>
		private DateTime setSearchTime;
		private List<SearchItem> searchItemList;
		/// <summary>
		/// Position of the current hit in searchItemList; -1 when there is none.
		/// </summary>
		private int srchNodeIndex;
		private ListViewGroup groupUser;
		private ListViewGroup groupDefault;
		private ListViewGroup groupTool;
		#endregion

		#region private Controls
		private IContainer components;
		private ControlButton controlButtonNew;
		private ControlButton controlButtonSave;
		private ControlButton controlButtonOpen;
		private GroupBox groupBoxSearch;
		private ControlButton controlButtonSearchNext;
		private ControlTextBox userControlTextBoxSearch;
		private ControlButton controlButtonSearchPrev;
		private GroupBox groupBoxCommands;
		private ControlListView controlListViewCommand;
		private GroupBox groupBoxToolbars;
		private ControlButton controlButtonResetAll;
		private ControlButton controlButtonOk;
		private ControlButton controlButtonCancel;
		private Panel panelButtons;
		private ControlListBox controlListBoxToolbars;
		#endregion

		#region public Properties
		public event DotNetCallbackEventHandler ToolbarCustomizeEvent;
		#endregion

		#region public constructor
		/// <summary>
		/// InitializeComponent has to run first, because the rest configures the controls it
		/// creates; several designer values, such as ScrollBarStyle and HighlightItems, are
		/// overwritten here.
		/// </summary>
		public UserControlCustomizePageToolbar()
		{
			Font = Fonts.DefaultFont;
			setSearchTime = DateTime.MaxValue;
			supsendedCB = false;

			InitializeComponent();

			// Icons are requested at 16 by 16 pixels scaled to the current DPI.
			int width = DpiScale.ScaledValue(16);
			int height = DpiScale.ScaledValue(16);
			imageList = utilUIDotNet.utilUI.ResourceImageList;
			imageIndexNew = imageList.AddResource("new_file_", width, height, Colors.TransparencyImage);
			imageIndexSave = imageList.AddResource("win16save_", width, height, Colors.TransparencyImage);
			imageIndexLoad = imageList.AddResource("win16open_", width, height, Colors.TransparencyImage);
			controlButtonNew.Image = imageList[imageIndexNew];
			controlButtonSave.Image = imageList[imageIndexSave];
			controlButtonOpen.Image = imageList[imageIndexLoad];
			controlButtonNew.ButtonStyle = ButtonStyles.ToolButton;
			controlButtonSave.ButtonStyle = ButtonStyles.ToolButton;
			controlButtonOpen.ButtonStyle = ButtonStyles.ToolButton;
			controlButtonNew.TooltipText = TrtMsg.Get(TrtMsg.Group.ToolbarAdmin, 10514, @"Neue Werkzeugleiste erstellen");
			controlButtonSave.TooltipText = TrtMsg.Get(TrtMsg.Group.ToolbarAdmin, 10516, @"Werkzeugleiste exportieren");
			controlButtonOpen.TooltipText = TrtMsg.Get(TrtMsg.Group.ToolbarAdmin, 10515, @"Werkzeugleiste importieren");

			// setze ListBox "listBoxToolbars"
			controlListBoxToolbars.HideSelection = false;
			// Groups are added as User, System, Tool, and SearchNode walks them in this order, so
			// hits from own toolbars come first.
			controlListBoxToolbars.CheckBoxes = true;
			controlListBoxToolbars.MultiSelect = false;
			controlListBoxToolbars.ShowItemToolTips = true;
			controlListBoxToolbars.ShowGroups = true;
			controlListBoxToolbars.ScrollBarStyle = ScrollBars.Vertical;
			groupUser = new ListViewGroup();
			groupUser.Header = TrtMsg.Get(TrtMsg.Group.ToolbarAdmin, 10502, "Eigene");
			controlListBoxToolbars.Groups.Add(groupUser);
			groupDefault = new ListViewGroup();
			groupDefault.Header = TrtMsg.Get(TrtMsg.Group.ToolbarAdmin, 2039, "System");
			controlListBoxToolbars.Groups.Add(groupDefault);
			groupTool = new ListViewGroup();
			groupTool.Header = TrtMsg.Get(TrtMsg.Group.ToolbarAdmin, 10455, "Werkzeuge");
			controlListBoxToolbars.Groups.Add(groupTool);

			// setze ListView "listViewCommands"
			controlListViewCommand.ColumnResizeStyle = ColumnHeaderAutoResizeStyle.HeaderSize;
			// The command list is only a display: it is cleared and refilled from Toolbar.Items on
			// each selection.
			controlListViewCommand.VirtualMode = false;
			controlListViewCommand.HighlightItems = true;
			controlListViewCommand.LabelWrap = false;
			controlListViewCommand.LabelEdit = false;
			controlListViewCommand.OwnerDraw = true;
			controlListViewCommand.GridLines = false;
			controlListViewCommand.HideSelection = false;
			controlListViewCommand.FullRowSelect = true;
			controlListViewCommand.MultiSelect = false;
			controlListViewCommand.ScaledImages = true;
			controlListViewCommand.HeaderStyle = ColumnHeaderStyle.None;
			controlListViewCommand.View = View.Details;
			controlListViewCommand.ShowItemToolTips = true;
			controlListViewCommand.CheckBoxes = true;
			ColumnHeader header = new ColumnHeader();
			// One column one pixel narrower than the client area holds the command text, and the
			// header is hidden.
			header.Width = controlListViewCommand.ClientRectangle.Width - 1;
			header.Text = "";
			controlListViewCommand.Columns.Insert(0, header);

			// setze Search
			srchNodeIndex = -1;
			// Stays null until the first search runs.
			searchItemList = null;
			controlButtonSearchPrev.Enabled = false;
			controlButtonSearchNext.Enabled = false;

			// reset Toolbars
			toolbarItems = new List<Toolbar>();
			commandItems = new List<ToolbarCommand>();

			// zugehörige Instanzen
			openFileDialogAccelerator = null;
			saveFileDialogAccelerator = null;
		}
		#endregion

		#region protected Dispose
		/// <summary>
		/// Empties both data lists and disposes the file dialogs if they were created, before
		/// disposing the designer components.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				toolbarItems.Clear();
				commandItems.Clear();
				if (openFileDialogAccelerator != null)
					openFileDialogAccelerator.Dispose();
				if (saveFileDialogAccelerator != null)
					saveFileDialogAccelerator.Dispose();
			}
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region public AddToolbarListItem
		/// <summary>
		/// Appends an unloaded toolbar and returns its list index.
		/// </summary>
		public int AddToolbar(int index, string name, string tooltip, ToolbarType type)
		{
			// Toolbar zur Liste hinzufügen
			return AddToolbar(new Toolbar(index, name, tooltip, type));
		}

		public int AddToolbar(int index, int palette, string name, string tooltip, ToolbarType type, bool isVisible, bool isLocked)
		{
			// Toolbar zur Liste hinzufügen
			return AddToolbar(new Toolbar(index, palette, name, tooltip, type, isVisible, isLocked));
		}

		/// <summary>
		/// Appends the model; only when the control is visible is the list rebuilt at once and the
		/// new entry scrolled to. Otherwise it appears at the next UpdateControls. The rebuild must
		/// come first because MakeToolbarVisible needs the Parent it sets.
		/// </summary>
		private int AddToolbar(Toolbar item)
		{
			// Toolbar zur Liste hinzufügen
			toolbarItems.Add(item);

			// behandle ggfs. List-Eintrag
			if (Visible == true)
			{
				// behandle Toolbar-Liste
				UpdateControls();

				// ggfs. frontzeigen
				MakeToolbarVisible(item);
			}
			// The index of the appended item; with three toolbars already present this returns 3.
			return toolbarItems.Count - 1;
		}
		#endregion
		#region public UpdateToolbarListItem
		/// <summary>
		/// For id 0 or above it finds the toolbar by Id, overwrites its fields and regroups it if
		/// its type changed, returning its index or -1. For a negative id with palette 0 or above
		/// it appends a new toolbar with id -1. Otherwise it returns -1. The text and check state
		/// of an existing row come from the next UpdateControls.
		/// </summary>
		public int UpdateToolbar(int id, int palette, string name, string tooltip, ToolbarType type, bool isVisible, bool isLocked)
		{
			int index = -1;

			// userToolbar ?
			if (id >= 0)
			{
				// suche Toolbar-Eintrag
				Toolbar itemFound = null;
				foreach (Toolbar item in toolbarItems)
				{
					// Incremented before the compare, so on a match index is that item's position,
					// for example 0 for the first.
					index++;
					if (item.Id == id)
					{
						itemFound = item;
						break;
					}
				}

				// gefunden ?
				if (itemFound != null)
				{
					// modifziere Toolbar
					itemFound.Palette = palette;
					itemFound.Name = name;
					itemFound.ToolTip = tooltip;
					itemFound.Visible = isVisible;
					itemFound.Locked = isLocked;

					// behandle neuen Status
					UpdateToolbarType(itemFound, type);
				}
				else
				{
					// Reset because a loop without a match leaves index at Count - 1.
					index = -1;
				}
			}

			// Toolbar nachträglich laden
			else if (palette >= 0)
			{
				// hinzufügen
				index = AddToolbar(-1, palette, name, tooltip, type, isVisible, isLocked);
			}

			// gebe Index zurück
			return index;
		}
		#endregion
		#region public AddToolbarItem
		/// <summary>
		/// parent is a list index, not an Id. The call is ignored when that index is out of range
		/// or the name is empty. A pool command matching name, tooltip and symbol is reused,
		/// otherwise a new one joins the pool, and a command already on this toolbar is not added
		/// twice. The display updates on the next selection.
		/// </summary>
		public void AddToolbarItem(int parent, string name, string tooltip, nint symbol)
		{
			// prüfe Parameter
			if (parent < 0 || parent >= toolbarItems.Count || string.IsNullOrEmpty(name))
				return;

			// hole Parent 
			Toolbar itemParent = toolbarItems[parent];

			// suche Item
			ToolbarCommand itemFound = null;
			foreach (ToolbarCommand item in commandItems)
			{
				if (item.Name == name && item.ToolTip == tooltip && item.Symbol == symbol)
				{
					itemFound = item;
					break;
				}
			}

			// erzeuge neu
			if (itemFound == null)
			{
				itemFound = new ToolbarCommand(name, tooltip, symbol);
				commandItems.Add(itemFound);
			}

			// prüfe, ob schon eingetragen
			else if (itemParent.Items.Contains(itemFound) == true)
			{
				return;
			}

			// hinzufügen
			itemParent.Items.Add(itemFound);
		}

		/// <summary>
		/// Empties the toolbar's command list; the commands stay in the shared pool.
		/// </summary>
		public void RemoveToolbarItems(int index)
		{
			// prüfe Parameter
			if (index < 0 || index >= toolbarItems.Count)
				return;

			// hole Parent 
			Toolbar itemParent = toolbarItems[index];
			if (itemParent != null)
			{
				// Übernahme an Command
				itemParent.Items.Clear();
			}
		}

		/// <summary>
		/// Turns the native bitmap into a Bitmap and adds it to the list view's image list with the
		/// transparency colour, then adds the row.
		/// </summary>
		private void AddCommand(string name, string toolTip, nint symbol)
		{
			// hinzufügen listViewCommands
			ListViewItem newItem = new ListViewItem(name);
			newItem.ToolTipText = toolTip;
			if (symbol != IntPtr.Zero)
			{
				Bitmap bmNew = Image.FromHbitmap(symbol);
				newItem.ImageIndex = controlListViewCommand.ImageList.AddBitmap(bmNew, Colors.TransparencyImage);
			}
			controlListViewCommand.Items.Add(newItem);
		}
		#endregion
		#region public GetToolbarVisibility
		/// <summary>
		/// Returns the stored Visible flag, or false for an out-of-range index.
		/// </summary>
		public bool GetToolbarVisibility(int index)
		{
			// prüfe Parameter
			if (index < 0 || index >= toolbarItems.Count)
				return false;

			// hole Toolbar-Item
			Toolbar item = toolbarItems[index];

			// gebe Visibility-Wert
			if (item == null)
				return false;
			return item.Visible;
		}
		#endregion
		#region public GetToolbarListIndex
		/// <summary>
		/// Both id and palette must match. When both are negative it returns -1 without searching;
		/// for example id -1 with palette 4 finds a toolbar appended by UpdateToolbar for palette
		/// 4.
		/// </summary>
		public int GetToolbarListIndex(int id, int palette)
		{
			if (id >= 0 ||
				palette >= 0)
			{
				Toolbar item;
				for (int i = 0; i < toolbarItems.Count; i++)
				{
					item = toolbarItems[i];
					if (item != null)
					{
						if (item.Id == id && item.Palette == palette)
							return i;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns the first toolbar with this palette, whatever its id, or -1.
		/// </summary>
		public int GetToolbarListIndex(int palette)
		{
			if (palette >= 0)
			{
				Toolbar item;
				for (int i = 0; i < toolbarItems.Count; i++)
				{
					item = toolbarItems[i];
					if (item != null)
					{
						if (item.Palette == palette)
							return i;
					}
				}
			}
			return -1;
		}
		#endregion
		#region public Clear
		/// <summary>
		/// Clears only the data; the list controls keep showing their rows until UpdateControls and
		/// ClearCommands run.
		/// </summary>
		public void Clear()
		{
			toolbarItems.Clear();
			commandItems.Clear();
		}

		public void ClearCommands()
		{
			controlListViewCommand.Items.Clear();
		}
		#endregion

		#region public UpdateControls
		/// <summary>
		/// Rebuilds every row from toolbarItems, with the check box showing IsLoaded and the Tag
		/// and Parent linking the row and the model both ways. Afterwards the first row is selected
		/// if none is, which raises SelectedIndexChanged and can send ToolbarSelected to the host.
		/// </summary>
		public void UpdateControls()
		{
			// subroutine
			controlListBoxToolbars.BeginUpdate();

			// lösche Toolbar-Liste
			supsendedCB = true;
			controlListBoxToolbars.Items.Clear();

			// erzeuge Toolbar-Liste neu
			foreach (Toolbar item in toolbarItems)
			{
				ListViewItem newItem = new ListViewItem();
				newItem.Text = item.Name;
				newItem.ToolTipText = item.ToolTip;
				newItem.Checked = item.IsLoaded;
				newItem.Tag = item;
				newItem.Font = controlListBoxToolbars.Font;
				// Same grouping rule as MakeToolbarVisible: any type other than User or Tool goes
				// to the System group.
				if (item.Type == ToolbarType.User)
					newItem.Group = groupUser;
				else if (item.Type == ToolbarType.Tool)
					newItem.Group = groupTool;
				else
					newItem.Group = groupDefault;
				item.Parent = newItem;
				controlListBoxToolbars.Items.Add(newItem);
				// Locked toolbars keep their check box visible but cannot be toggled by the user.
				if (item.Locked == true)
					controlListBoxToolbars.DisableItemsCheckBox(newItem);
			}
			supsendedCB = false;

			// subroutine
			controlListBoxToolbars.EndUpdate();

			// setze Selektion
			if (controlListBoxToolbars.Items.Count > 0)
			{
				// Gives the list focus so that the selection is shown highlighted.
				controlListBoxToolbars.Select();
				if (controlListBoxToolbars.SelectedItems.Count == 0)
					controlListBoxToolbars.Items[0].Selected = true;
			}
		}
		#endregion

		#region private UpdateToolbarType
		/// <summary>
		/// Only an actual change of type regroups the row and selects it.
		/// </summary>
		private void UpdateToolbarType(Toolbar item, ToolbarType type)
		{
			// prüfe Parameter
			if (item == null || item.Type == type)
				return;

			// ändere Type
			item.Type = type;

			// Listeneintrag älndern (Anordnung)
			MakeToolbarVisible(item);
		}
		#endregion

		#region private MakeToolbarVisible
		/// <summary>
		/// Moves the row into the group for its current type, scrolls to it and selects it; the
		/// selection raises SelectedIndexChanged. Nothing happens before the first UpdateControls
		/// has set Parent.
		/// </summary>
		private void MakeToolbarVisible(Toolbar item)
		{
			// prüfe Parameter
			if (item.Parent == null)
				return;

			// frontzeigen
			ListViewItem lvItem = item.Parent;
			int index = controlListBoxToolbars.Items.IndexOf(lvItem);
			if (index >= 0)
			{
				if (item.Type == ToolbarType.User)
					lvItem.Group = groupUser;
				else if (item.Type == ToolbarType.Tool)
					lvItem.Group = groupTool;
				else
					lvItem.Group = groupDefault;
				controlListBoxToolbars.EnsureVisible(index);
				lvItem.Selected = true;
			}
		}
		#endregion

		#region private controlButtonCancel_Click
		private void controlButtonCancel_Click(object sender, EventArgs e)
		{
			// Closes the dialog without sending any event.
			ParentForm.Close();
		}
		#endregion
		#region private controlButtonOk_Click
		/// <summary>
		/// The form closes only if a handler sets Handled; with no subscriber or an unhandled
		/// Apply, the dialog stays open.
		/// </summary>
		private void controlButtonOk_Click(object sender, EventArgs e)
		{
			ToolbarCustomEventArgs applyEventArgs =
					new ToolbarCustomEventArgs(ArgsID.Apply);
			ToolbarCustomizeEvent?.Invoke(this, applyEventArgs);
			if (applyEventArgs.Handled == true)
				ParentForm.Close();
		}
		#endregion
		#region private controlButtonNew_Click
		/// <summary>
		/// The control changes nothing itself; a new toolbar shows up only when the host calls
		/// AddToolbar or UpdateToolbar.
		/// </summary>
		private void controlButtonNew_Click(object sender, EventArgs e)
		{
			if (ToolbarCustomizeEvent != null)
			{
				ToolbarCustomEventArgs createEventArgs =
						new ToolbarCustomEventArgs(ArgsID.ToolbarNew);
				ToolbarCustomizeEvent(this, createEventArgs);
			}
		}
		#endregion
		#region private controlButtonOpen_Click
		private void controlButtonOpen_Click(object sender, EventArgs e)
		{
			if (ToolbarCustomizeEvent != null)
			{
				ToolbarCustomEventArgs loadEventArgs =
						new ToolbarCustomEventArgs(ArgsID.ToolbarLoad);
				ToolbarCustomizeEvent(this, loadEventArgs);
			}
		}
		#endregion
		#region private controlButtonSave_Click
		/// <summary>
		/// Sends the selected toolbar's Id and Palette. SelectedIndexChanged enables this button
		/// only for loaded toolbars that are not locked.
		/// </summary>
		private void controlButtonSave_Click(object sender, EventArgs e)
		{
			if (ToolbarCustomizeEvent != null)
			{
				if (controlListBoxToolbars.SelectedItems.Count > 0)
				{
					ListViewItem lvi = controlListBoxToolbars.SelectedItems[0];
					if (lvi != null)
					{
						Toolbar item = lvi.Tag as Toolbar;
						if (item != null)
						{
							ToolbarExportEventArgs exportEventArgs =
									new ToolbarExportEventArgs(item.Id, item.Palette);
							ToolbarCustomizeEvent(this, exportEventArgs);
						}
					}
				}
			}
		}
		#endregion

		#region private controlButtonResetAll_Click
		/// <summary>
		/// Only forwards the request; the lists here are not touched.
		/// </summary>
		private void controlButtonResetAll_Click(object sender, EventArgs e)
		{
			if (ToolbarCustomizeEvent != null)
			{
				ToolbarCustomEventArgs resetEventArgs =
						new ToolbarCustomEventArgs(ArgsID.ResetAll);
				ToolbarCustomizeEvent(this, resetEventArgs);
			}
		}
		#endregion

		#region private controlButtonSearchPrev_Click
		/// <summary>
		/// Steps back one hit and updates both buttons; with three hits at position 1, it moves to
		/// 0, which disables Prev and enables Next.
		/// </summary>
		private void controlButtonSearchPrev_Click(object sender, EventArgs e)
		{
			if (searchItemList != null)
			{
				if (srchNodeIndex > 0)
				{
					srchNodeIndex--;
					SearchNodeSelect(searchItemList[srchNodeIndex]);
					controlButtonSearchPrev.Enabled = (srchNodeIndex > 0);
					controlButtonSearchNext.Enabled = (srchNodeIndex < searchItemList.Count - 1);
				}
			}
		}
		#endregion
		#region private controlButtonSearchNext_Click
		/// <summary>
		/// Steps forward one hit; at the last position Next becomes disabled.
		/// </summary>
		private void controlButtonSearchNext_Click(object sender, EventArgs e)
		{
			if (searchItemList != null)
			{
				if (srchNodeIndex < searchItemList.Count - 1)
				{
					srchNodeIndex++;
					SearchNodeSelect(searchItemList[srchNodeIndex]);
					controlButtonSearchPrev.Enabled = (srchNodeIndex > 0);
					controlButtonSearchNext.Enabled = (srchNodeIndex < searchItemList.Count - 1);
				}
			}
		}
		#endregion

		#region private controlListBoxToolbars
		/// <summary>
		/// Ignored during a rebuild. It sends ToolbarChanged with the new check state and then
		/// selects the row, which raises SelectedIndexChanged. The local Palette stays as it was
		/// until the host calls UpdateToolbar.
		/// </summary>
		private void controlListBoxToolbars_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// prüfe Parameter
			if (ToolbarCustomizeEvent == null || supsendedCB == true)
				return;
			if (e.Item.Tag is Toolbar toolbar)
			{
				// versende Meldung
				ToolbarChangedEventArgs changedEventArgs =
					new ToolbarChangedEventArgs(toolbar.Id, toolbar.Palette, e.Item.Checked, toolbar.Visible);
				ToolbarCustomizeEvent(this, changedEventArgs);

				// behandle Selektion
				e.Item.Selected = true;
			}
		}

		/// <summary>
		/// Sets the export button and clears the command list. For a loaded toolbar it asks the
		/// host with ToolbarSelected and stops, leaving the list empty, if that is not Handled. The
		/// list is filled from item.Items after the event returns, so commands the handler adds in
		/// the meantime are shown. Unloaded toolbars show their stored commands without asking.
		/// </summary>
		private void controlListBoxToolbars_SelectedIndexChanged(object sender, EventArgs e)
		{
			// prüfe Parameter
			if (controlListBoxToolbars.SelectedItems.Count > 0)
			{
				int index = controlListBoxToolbars.SelectedIndices[0];
				if (index == -1)
					return;

				// behandle Item
				ListViewItem lvItem = controlListBoxToolbars.Items[index];
				if (lvItem != null && supsendedCB == false)
				{
					// hole Toolbar aus Tag-Parameter
					Toolbar item = lvItem.Tag as Toolbar;
					if (item != null)
					{
						// behandle Button "Toolbar exportieren..."
						controlButtonSave.Enabled = !item.Locked && item.IsLoaded;

						// Liste löschen
						controlListViewCommand.Items.Clear();

						// bestehende Toolbar muss geladen werden
						if (item.IsLoaded == true)
						{
							// ändere Toolbar
							ToolbarSelectedEventArgs selectedEventArgs =
								new ToolbarSelectedEventArgs(item.Id, item.Palette, index);
							ToolbarCustomizeEvent?.Invoke(this, selectedEventArgs);

							// nicht behandelt - beende
							if (selectedEventArgs.Handled == false)
								return;
						}

						// lade Commands
						if (item.Items.Count > 0)
						{
							foreach (ToolbarCommand command in item.Items)
							{
								// füge zu Commands hinzu
								AddCommand(command.Name, command.ToolTip, command.Symbol);
							}
						}
					}
				}
			}
		}
		#endregion
		#region private userControlTextBoxSearch_TextChanged
		/// <summary>
		/// Each keystroke pushes the deadline Times.AutoCommitValue milliseconds ahead, so the
		/// search runs only after typing pauses.
		/// </summary>
		private void userControlTextBoxSearch_TextChanged(object sender, EventArgs e)
		{
			setSearchTime = DateTime.Now.AddMilliseconds(Times.AutoCommitValue);
		}

		protected override void OnIdle()
		{
			base.OnIdle();

			// The deadline is reset before searching so that each pause triggers one search.
			if (setSearchTime < DateTime.Now)
			{
				setSearchTime = DateTime.MaxValue;
				SearchNode();
			}
		}
		/// <summary>
		/// Raises Search first, then rebuilds the hits. Matching is a case-insensitive substring
		/// test under the current culture. For text "line", a toolbar "Lines" with commands "Line"
		/// and "Polyline" gives (Lines, Line) and (Lines, Polyline), and a toolbar "Draw" holding
		/// "Line" gives (Draw, Line). Empty text leaves no hits and both buttons disabled.
		/// </summary>
		private void SearchNode()
		{
			// subroutine
			srchNodeIndex = -1;
			if (searchItemList == null)
				searchItemList = new List<SearchItem>();
			else
				searchItemList.Clear();

			// lade Nodes
			ToolbarCustomEventArgs searchEventArgs =
					new ToolbarCustomEventArgs(ArgsID.Search);
			if (ToolbarCustomizeEvent != null)
				ToolbarCustomizeEvent(this, searchEventArgs);

			// suche im Tree nach Eingabe
			if (string.IsNullOrEmpty(userControlTextBoxSearch.Text) == false)
			{
				ToolbarCommand findCommand = null;
				// Walks groups and then their rows, so the hit order follows the on-screen
				// grouping, not toolbarItems.
				foreach (ListViewGroup group in controlListBoxToolbars.Groups)
				{
					if (group.Items != null)
					{
						if (group.Items.Count > 0)
						{
							foreach (ListViewItem itemTB in group.Items)
							{
								// Reset for each toolbar, so the skip below applies only to a
								// first command already paired with this toolbar's name hit.
								findCommand = null;
								Toolbar tb = itemTB.Tag as Toolbar;
								if (tb != null)
								{
									// suche Toolbar
									if (tb.Name.IndexOf(userControlTextBoxSearch.Text, StringComparison.CurrentCultureIgnoreCase) != -1)
									{
										// suche ersten Command
										if (tb.Items.Count > 0 &&
											tb.Items[0].Name.IndexOf(userControlTextBoxSearch.Text, StringComparison.CurrentCultureIgnoreCase) != -1)
											findCommand = tb.Items[0];
										searchItemList.Add(new SearchItem(tb, findCommand));
									}

									// suche Commands
									foreach (ToolbarCommand command in tb.Items)
									{
										// Skips the first command when the name hit already
										// carries it, so it is not listed twice.
										if (findCommand != command)
										{
											if (command.Name.IndexOf(userControlTextBoxSearch.Text, StringComparison.CurrentCultureIgnoreCase) != -1)
												searchItemList.Add(new SearchItem(tb, command));
										}
									}
								}
							}
						}
					}
				}
				// The first hit is shown straight away.
				if (searchItemList.Count > 0)
				{
					srchNodeIndex = 0;
					SearchNodeSelect(searchItemList[srchNodeIndex]);
				}
			}
			// Next is enabled only with more than one hit; Prev starts disabled because the
			// position is 0.
			controlButtonSearchNext.Enabled = (searchItemList.Count > 1);
			controlButtonSearchPrev.Enabled = false;
		}
		/// <summary>
		/// Selects the hit's toolbar row, which raises SelectedIndexChanged and refills the command
		/// list. It then selects the first command row whose text and tooltip match the hit. A hit
		/// without a command clears the command selection.
		/// </summary>
		private void SearchNodeSelect(SearchItem searchItem)
		{
			// prüfe Parameter
			if (searchItem != null)
			{
				Toolbar tb = searchItem.Toolbar;
				ToolbarCommand itemFind = searchItem.Command;
				if (tb != null)
				{
					// selektiere Toolbar
					ListViewItem tbParent = tb.Parent;
					if (tbParent != null)
					{
						tbParent.Selected = true;
						tbParent.EnsureVisible();
					}

					// selektiere Command
					if (itemFind != null && controlListViewCommand.Items.Count > 0)
					{
						// Repaints the command list before searching its rows.
						controlListViewCommand.Refresh();
						foreach (ListViewItem itemCD in controlListViewCommand.Items)
						{
							if (itemCD.Text == itemFind.Name &&
								itemCD.ToolTipText == itemFind.ToolTip)
							{
								itemCD.Selected = true;
								itemCD.EnsureVisible();
								break;
							}

						}
					}
					else
					{
						controlListViewCommand.SelectedItems.Clear();
					}
				}
			}
		}
		#endregion

		#region private InitializeComponent
		/// <summary>
		/// Creates the child controls, sets their layout and connects every event handler used
		/// above; several properties set here are overridden in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.controlButtonNew = new ControlButton();
			this.controlButtonSave = new ControlButton();
			this.controlButtonOpen = new ControlButton();
			this.groupBoxSearch = new GroupBox();
			this.controlButtonSearchNext = new ControlButton();
			this.userControlTextBoxSearch = new ControlTextBox();
			this.controlButtonSearchPrev = new ControlButton();
			this.groupBoxCommands = new GroupBox();
			this.controlListViewCommand = new ControlListView(this.components);
			this.groupBoxToolbars = new GroupBox();
			this.controlListBoxToolbars = new ControlListBox(this.components);
			this.controlButtonResetAll = new ControlButton();
			this.controlButtonOk = new ControlButton();
			this.controlButtonCancel = new ControlButton();
			this.panelButtons = new Panel();
			this.groupBoxSearch.SuspendLayout();
			this.groupBoxCommands.SuspendLayout();
			this.groupBoxToolbars.SuspendLayout();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// controlButtonNew
			// 
			this.controlButtonNew.BackgroundImageLayout = ImageLayout.Center;
			this.controlButtonNew.ButtonStyle = ButtonStyles.ToolButton;
			this.controlButtonNew.Image = null;
			this.controlButtonNew.Label = "";
			this.controlButtonNew.Location = new System.Drawing.Point(275, 5);
			this.controlButtonNew.Name = "controlButtonNew";
			this.controlButtonNew.Size = new System.Drawing.Size(28, 26);
			this.controlButtonNew.TabIndex = 35;
			this.controlButtonNew.TooltipText = "";
			this.controlButtonNew.Click += new EventHandler(this.controlButtonNew_Click);
			// 
			// controlButtonSave
			// 
			this.controlButtonSave.BackgroundImageLayout = ImageLayout.Center;
			this.controlButtonSave.ButtonStyle = ButtonStyles.ToolButton;
			this.controlButtonSave.Image = null;
			this.controlButtonSave.Label = "";
			this.controlButtonSave.Location = new System.Drawing.Point(345, 5);
			this.controlButtonSave.Name = "controlButtonSave";
			this.controlButtonSave.Size = new System.Drawing.Size(28, 26);
			this.controlButtonSave.TabIndex = 32;
			this.controlButtonSave.TooltipText = "";
			this.controlButtonSave.Click += new EventHandler(this.controlButtonSave_Click);
			// 
			// controlButtonOpen
			// 
			this.controlButtonOpen.BackgroundImageLayout = ImageLayout.Center;
			this.controlButtonOpen.ButtonStyle = ButtonStyles.ToolButton;
			this.controlButtonOpen.Image = null;
			this.controlButtonOpen.Label = "";
			this.controlButtonOpen.Location = new System.Drawing.Point(310, 5);
			this.controlButtonOpen.Name = "controlButtonOpen";
			this.controlButtonOpen.Size = new System.Drawing.Size(28, 26);
			this.controlButtonOpen.TabIndex = 31;
			this.controlButtonOpen.TooltipText = "";
			this.controlButtonOpen.Click += new EventHandler(this.controlButtonOpen_Click);
			// 
			// groupBoxSearch
			// 
			this.groupBoxSearch.Controls.Add(this.controlButtonSearchNext);
			this.groupBoxSearch.Controls.Add(this.userControlTextBoxSearch);
			this.groupBoxSearch.Controls.Add(this.controlButtonSearchPrev);
			this.groupBoxSearch.Location = new System.Drawing.Point(275, 300);
			this.groupBoxSearch.Name = "groupBoxSearch";
			this.groupBoxSearch.Size = new System.Drawing.Size(315, 51);
			this.groupBoxSearch.TabIndex = 34;
			this.groupBoxSearch.TabStop = false;
			this.groupBoxSearch.Text = "CAD#2175#Suchen";
			// 
			// controlButtonSearchNext
			// 
			this.controlButtonSearchNext.ButtonStyle = ButtonStyles.ToolButton;
			this.controlButtonSearchNext.Image = null;
			this.controlButtonSearchNext.Label = ">";
			this.controlButtonSearchNext.Location = new System.Drawing.Point(280, 18);
			this.controlButtonSearchNext.Name = "controlButtonSearchNext";
			this.controlButtonSearchNext.Size = new System.Drawing.Size(28, 26);
			this.controlButtonSearchNext.TabIndex = 12;
			this.controlButtonSearchNext.Text = ">";
			this.controlButtonSearchNext.TooltipText = "";
			this.controlButtonSearchNext.Click += new EventHandler(this.controlButtonSearchNext_Click);
			// 
			// userControlTextBoxSearch
			// 
			this.userControlTextBoxSearch.AllowDrop = true;
			this.userControlTextBoxSearch.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.userControlTextBoxSearch.EditableOnFocus = false;
			this.userControlTextBoxSearch.Location = new System.Drawing.Point(7, 21);
			this.userControlTextBoxSearch.Name = "userControlTextBoxSearch";
			this.userControlTextBoxSearch.Size = new System.Drawing.Size(230, 23);
			this.userControlTextBoxSearch.TabIndex = 10;
			this.userControlTextBoxSearch.TooltipText = "";
			this.userControlTextBoxSearch.TextChanged += new EventHandler(this.userControlTextBoxSearch_TextChanged);
			// 
			// controlButtonSearchPrev
			// 
			this.controlButtonSearchPrev.ButtonStyle = ButtonStyles.ToolButton;
			this.controlButtonSearchPrev.Image = null;
			this.controlButtonSearchPrev.Label = "<";
			this.controlButtonSearchPrev.Location = new System.Drawing.Point(245, 18);
			this.controlButtonSearchPrev.Name = "controlButtonSearchPrev";
			this.controlButtonSearchPrev.Size = new System.Drawing.Size(28, 26);
			this.controlButtonSearchPrev.TabIndex = 11;
			this.controlButtonSearchPrev.Text = "<";
			this.controlButtonSearchPrev.TooltipText = "";
			this.controlButtonSearchPrev.Click += new EventHandler(this.controlButtonSearchPrev_Click);
			// 
			// groupBoxCommands
			// 
			this.groupBoxCommands.Controls.Add(this.controlListViewCommand);
			this.groupBoxCommands.Location = new System.Drawing.Point(275, 38);
			this.groupBoxCommands.Name = "groupBoxCommands";
			this.groupBoxCommands.Size = new System.Drawing.Size(315, 256);
			this.groupBoxCommands.TabIndex = 30;
			this.groupBoxCommands.TabStop = false;
			this.groupBoxCommands.Text = "CAD#9969#Befehl";
			// 
			// controlListViewCommand
			// 
			this.controlListViewCommand.ColumnResizeStyle = ColumnHeaderAutoResizeStyle.None;
			this.controlListViewCommand.FilterEmptyElement = -1;
			this.controlListViewCommand.HighlightItems = false;
			this.controlListViewCommand.LabelWrap = false;
			this.controlListViewCommand.Location = new System.Drawing.Point(7, 20);
			this.controlListViewCommand.Margin = new Padding(2);
			this.controlListViewCommand.Name = "controlListViewCommand";
			this.controlListViewCommand.OwnerDraw = true;
			this.controlListViewCommand.ScaledImages = false;
			this.controlListViewCommand.SearchText = "";
			this.controlListViewCommand.Size = new System.Drawing.Size(300, 229);
			this.controlListViewCommand.TabIndex = 4;
			this.controlListViewCommand.UseCompatibleStateImageBehavior = false;
			// 
			// groupBoxToolbars
			// 
			this.groupBoxToolbars.Controls.Add(this.controlListBoxToolbars);
			this.groupBoxToolbars.Location = new System.Drawing.Point(6, 5);
			this.groupBoxToolbars.Name = "groupBoxToolbars";
			this.groupBoxToolbars.Size = new System.Drawing.Size(262, 346);
			this.groupBoxToolbars.TabIndex = 29;
			this.groupBoxToolbars.TabStop = false;
			this.groupBoxToolbars.Text = "CAD#9180#Werkzeugleisten";
			// 
			// controlListBoxToolbars
			// 
			this.controlListBoxToolbars.CausesValidation = false;
			this.controlListBoxToolbars.FullRowSelect = true;
			this.controlListBoxToolbars.HeaderStyle = ColumnHeaderStyle.None;
			this.controlListBoxToolbars.LabelWrap = false;
			this.controlListBoxToolbars.Location = new System.Drawing.Point(6, 20);
			this.controlListBoxToolbars.Name = "controlListBoxToolbars";
			this.controlListBoxToolbars.OwnerDraw = true;
			this.controlListBoxToolbars.ScrollBarStyle = ScrollBars.Both;
			this.controlListBoxToolbars.ShowItemToolTips = true;
			this.controlListBoxToolbars.Size = new System.Drawing.Size(249, 318);
			this.controlListBoxToolbars.TabIndex = 0;
			this.controlListBoxToolbars.UseCompatibleStateImageBehavior = false;
			this.controlListBoxToolbars.View = View.Details;
			this.controlListBoxToolbars.ItemChecked += new ItemCheckedEventHandler(this.controlListBoxToolbars_ItemChecked);
			this.controlListBoxToolbars.SelectedIndexChanged += new EventHandler(this.controlListBoxToolbars_SelectedIndexChanged);
			// 
			// controlButtonResetAll
			// 
			this.controlButtonResetAll.AutoSize = true;
			this.controlButtonResetAll.ButtonStyle = ButtonStyles.ToolButton;
			this.controlButtonResetAll.Image = null;
			this.controlButtonResetAll.Label = "CAD#10467#Oberfläche verwalten...";
			this.controlButtonResetAll.Location = new System.Drawing.Point(6, 4);
			this.controlButtonResetAll.Name = "controlButtonResetAll";
			this.controlButtonResetAll.Size = new System.Drawing.Size(262, 26);
			this.controlButtonResetAll.TabIndex = 22;
			this.controlButtonResetAll.Text = "CAD#10467#Oberfläche verwalten...";
			this.controlButtonResetAll.TooltipText = "";
			this.controlButtonResetAll.Click += new EventHandler(this.controlButtonResetAll_Click);
			// 
			// controlButtonOk
			// 
			this.controlButtonOk.ButtonStyle = ButtonStyles.ToolButton;
			this.controlButtonOk.Image = null;
			this.controlButtonOk.Label = "CAD#255#OK";
			this.controlButtonOk.Location = new System.Drawing.Point(373, 4);
			this.controlButtonOk.Name = "controlButtonOk";
			this.controlButtonOk.Size = new System.Drawing.Size(105, 26);
			this.controlButtonOk.TabIndex = 20;
			this.controlButtonOk.Text = "CAD#255#OK";
			this.controlButtonOk.TooltipText = "";
			this.controlButtonOk.Click += new EventHandler(this.controlButtonOk_Click);
			// 
			// controlButtonCancel
			// 
			this.controlButtonCancel.ButtonStyle = ButtonStyles.ToolButton;
			this.controlButtonCancel.Image = null;
			this.controlButtonCancel.Label = "CAD#333#Abbrechen";
			this.controlButtonCancel.Location = new System.Drawing.Point(485, 4);
			this.controlButtonCancel.Name = "controlButtonCancel";
			this.controlButtonCancel.Size = new System.Drawing.Size(105, 26);
			this.controlButtonCancel.TabIndex = 21;
			this.controlButtonCancel.Text = "CAD#333#Abbrechen";
			this.controlButtonCancel.TooltipText = "";
			this.controlButtonCancel.Click += new EventHandler(this.controlButtonCancel_Click);
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.controlButtonResetAll);
			this.panelButtons.Controls.Add(this.controlButtonOk);
			this.panelButtons.Controls.Add(this.controlButtonCancel);
			this.panelButtons.Dock = DockStyle.Bottom;
			this.panelButtons.Location = new System.Drawing.Point(0, 357);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(601, 38);
			this.panelButtons.TabIndex = 36;
			// 
			// UserControlCustomizePageToolbar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.panelButtons);
			this.Controls.Add(this.controlButtonNew);
			this.Controls.Add(this.controlButtonSave);
			this.Controls.Add(this.controlButtonOpen);
			this.Controls.Add(this.groupBoxSearch);
			this.Controls.Add(this.groupBoxCommands);
			this.Controls.Add(this.groupBoxToolbars);
			this.Name = "UserControlCustomizePageToolbar";
			this.Size = new System.Drawing.Size(601, 395);
			this.groupBoxSearch.ResumeLayout(false);
			this.groupBoxSearch.PerformLayout();
			this.groupBoxCommands.ResumeLayout(false);
			this.groupBoxToolbars.ResumeLayout(false);
			this.panelButtons.ResumeLayout(false);
			this.panelButtons.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
