/*
 * Implements a hotkey customization page. Through AddMenu, AddCommand and AddAcceleratorKey, a
 * host builds a model of category menus, commands and accelerator keys. The page shows the
 * categories as a tree, the commands of a category in a list, and each command's keys in a hotkey
 * list. Whenever a key string needs display text, the page raises AccelChangedDotNetEvent and
 * reads back whatever the handler passed to AcceleratorByUser during that call. Assigning, moving
 * and deleting keys edits acceleratorKeys in place and flags each affected command, and
 * GetChangedCommands later collects those flags. The tree is rebuilt from the model each time the
 * page becomes visible, after a file load and after reset-all.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using utilUIDotNet;
using utilUIDotNet.Controls;
using utilUIDotNet.Controls.Basic;
using utilUIDotNet.UserControls;
using CutilDotNet.Translation;
using CutilDotNet.Util;
using utilUIDotNet.Util;

namespace cadUIDotNet.Dialogs.Customize
{
	public partial class UserControlCustomizePageAccelerator : UserControl
	{
		/// <summary>
		/// Asks the AccelChangedDotNetEvent handler for the display text of one key string. Each
		/// message class here sets a distinct ArgsID so a single handler can tell them apart: 0 for
		/// this one, 1 reset all, 2 save, 3 save to file, 4 load from file.
		/// </summary>
		public class AccelTextChangedEventArgs : DotNetCallbackArgs
		{
			public AccelTextChangedEventArgs(string key) : base()
			{
				AddParam(new DotNetCallbackArgsParamInt32("ArgsID", 0));
				AddParam(new DotNetCallbackArgsParamString("Key", key, 256));
			}
		}
		/// <summary>
		/// Carries only ArgsID 1 and is raised through AccelChangedDotNetEvent rather than
		/// AccelDataDotNetEvent.
		/// </summary>
		public class ResetAllEventArgs : DotNetCallbackArgs
		{
			public ResetAllEventArgs() : base()
			{
				AddParam(new DotNetCallbackArgsParamInt32("ArgsID", 1));
			}
		}
		/// <summary>
		/// Carries no data beyond ArgsID 2, so a handler has to read the edits from the sender, for
		/// example through GetChangedCommands.
		/// </summary>
		public class AccelSaveEventArgs : DotNetCallbackArgs
		{
			public AccelSaveEventArgs()
				: base()
			{
				AddParam(new DotNetCallbackArgsParamInt32("ArgsID", 2));
			}
		}
		/// <summary>
		/// Raised only after the save dialog returns OK, with the chosen path in FileName.
		/// </summary>
		public class AccelFileSaveEventArgs : DotNetCallbackArgs
		{
			public AccelFileSaveEventArgs(string fileName)
				: base()
			{
				AddParam(new DotNetCallbackArgsParamInt32("ArgsID", 3));
				AddParam(new DotNetCallbackArgsParamString("FileName", fileName, 256));
			}
		}
		/// <summary>
		/// Raised only after the open dialog returns OK; FillControls runs right after the handler
		/// returns.
		/// </summary>
		public class AccelFileLoadEventArgs : DotNetCallbackArgs
		{
			public AccelFileLoadEventArgs(string fileName)
				: base()
			{
				AddParam(new DotNetCallbackArgsParamInt32("ArgsID", 4));
				AddParam(new DotNetCallbackArgsParamString("FileName", fileName, 256));
			}
		}

		/// <summary>
		/// Carries save, load and OK requests; with no subscriber the open and save buttons do
		/// nothing, and OK only closes the form.
		/// </summary>
		public event DotNetCallbackEventHandler AccelDataDotNetEvent = null;
		/// <summary>
		/// Used both to convert key strings to display text and to request reset-all; without a
		/// subscriber the hotkey list stays empty and reset-all is not offered.
		/// </summary>
		public event DotNetCallbackEventHandler AccelChangedDotNetEvent = null;

		/// <summary>
		/// Image indices returned by the shared utilUI.ResourceImageList for the save, open and
		/// list button images.
		/// </summary>
		ResourceImageList imageList;
		int imageIndexSave;
		int imageIndexLoad;
		int imageIndexSearch;

		/// <summary>
		/// One category node of the model; Parent links form the tree that SetTreeViewNodes builds,
		/// and only menus with Visible set appear in it.
		/// </summary>
		public class MenuItem
		{
			private string name;
			public string Name
			{
				get { return name; }
				set { name = value; }
			}
			private MenuItem parent;
			public MenuItem Parent
			{
				get { return parent; }
				set { parent = value; }
			}
			/// <summary>
			/// May share CommandItem instances with other menus, because AddCommand reuses an
			/// existing item that has the same command id.
			/// </summary>
			private List<CommandItem> commandItems;
			private bool visible;
			public bool Visible
			{
				get { return visible; }
				set { visible = value; }
			}
			public List<CommandItem> Items
			{
				get { return commandItems; }
			}
			private bool showImages;
			public bool ShowImages
			{
				get { return showImages; }
				set { showImages = value; }
			}


			public MenuItem()
			{
				name = "";
				parent = null;
				commandItems = new List<CommandItem>();
				visible = false;
				showImages = false;
			}

			public MenuItem(string name, MenuItem parent, bool visible, bool showImages)
			{
				this.name = name;
				this.parent = parent;
				commandItems = new List<CommandItem>();
				this.visible = visible;
				this.showImages = showImages;
			}
		}

		/// <summary>
		/// One command as shown in the command list; the same instance can sit in several menus and
		/// keeps the Parent of the menu it was first created for.
		/// </summary>
		public class CommandItem
		{
			private string name;
			public string Name
			{
				get { return name; }
				set { name = value; }
			}
			private string toolTip;
			public string ToolTip
			{
				get { return toolTip; }
				set { toolTip = value; }
			}
			/// <summary>
			/// Bitmap handle turned into an image by GetCommandsFromMenuItem when non-zero and the
			/// menu's ShowImages is set.
			/// </summary>
			private IntPtr symbol;
			public IntPtr Symbol
			{
				get { return symbol; }
				set { symbol = value; }
			}
			private MenuItem parent;
			public MenuItem Parent
			{
				get { return parent; }
				set { parent = value; }
			}
			/// <summary>
			/// Id used by AddCommand to find an existing item; system entries get negative ids from
			/// FillSystemAccelerators.
			/// </summary>
			private int command;
			public int Command
			{
				get { return command; }
				set { command = value; }
			}
			private int type;//PAcceleratorType
			public int Type
			{
				get { return type; }
				set { type = value; }
			}
			/// <summary>
			/// Set by Changed on assign, move or delete, and never cleared on this instance;
			/// GetChangedCommands reports every item that has it.
			/// </summary>
			private bool changed;
			public void Changed()
			{
				changed = true;
			}
			public bool HasChanged()
			{
				return changed;
			}
			public CommandItem()
			{
				name = "";
				toolTip = "";
				symbol = IntPtr.Zero;
				parent = null;
				command = -1;
				changed = false;
				type = -1;
			}
			public CommandItem(string name, string toolTip, IntPtr symbol, int command, MenuItem parent, int type)
			{
				this.name = name;
				this.toolTip = toolTip;
				this.symbol = symbol;
				this.parent = parent;
				this.command = command;
				this.changed = false;
				this.type = type;
			}
		}

		/// <summary>
		/// Binds one key string to one command; several keys may point to the same command, but
		/// AddAcceleratorKey refuses a key string already present.
		/// </summary>
		public class AcceleratorKey
		{
			private string key;
			public string Key
			{
				get { return key; }
				set { key = value; }
			}
			private CommandItem commandItem;
			public CommandItem CommandItem
			{
				get { return commandItem; }
				set { commandItem = value; }
			}

			/// <summary>
			/// When false, the key can be neither deleted from the hotkey list nor used to enable
			/// Assign when typed; AddCommand creates such keys for reserved system shortcuts.
			/// </summary>
			private bool editable;
			public bool IsEnabled
			{
				get { return editable; }
			}
			/// <summary>
			/// Keys with this set are left out of the hotkey list and the accelerator list dialog.
			/// </summary>
			private bool deleted;
			public bool Deleted
			{
				get { return deleted; }
				set { deleted = value; }
			}

			public AcceleratorKey()
			{
				key = "";
				commandItem = null;
				editable = true;
				deleted = false;
			}

			public AcceleratorKey(string key, CommandItem commandItem)
			{
				this.key = key;
				this.commandItem = commandItem;
				editable = true;
				deleted = false;
			}

			public AcceleratorKey(string key, CommandItem commandItem, bool editable)
			{
				this.key = key;
				this.commandItem = commandItem;
				this.editable = editable;
				deleted = false;
			}
		}

		/// <summary>
		/// Reserved shortcuts registered in the constructor; each is attached either to a command
		/// whose name matches or to a generated entry in the System menu.
		/// </summary>
		private List<SystemAccelerator> systemAccelerators;

		/// <summary>
		/// A reserved shortcut with the command name it belongs to and extra tooltip text.
		/// </summary>
		private class SystemAccelerator
		{
			private string accelkey;
			public string Accelerator
			{
				get { return accelkey; }
				set { accelkey = value; }
			}

			private string name;
			public string Name
			{
				get { return name; }
				set { name = value; }
			}

			private string toolTip;
			public string ToolTip
			{
				get { return toolTip; }
				set { toolTip = value; }
			}

			/// <summary>
			/// Set once a command with the same name, or the System menu, has taken this key. Clear resets it.
			/// </summary>
			private bool used;
			public bool Used
			{
				get { return used; }
				set { used = value; }
			}
		
			public SystemAccelerator(string acceleratorKey, string name, string toolTip)
			{
				accelkey = acceleratorKey;
				this.name = name;
				this.toolTip = toolTip;
				used = false;
			}
		}

		/// <summary>
		/// Command type that marks the generated System-menu entries; AddCommand does not try to
		/// match such commands against reserved shortcuts.
		/// </summary>
		static int Accelerator_Type_System = 1024;

		/// <summary>
		/// Every menu in insertion order; the int handles returned by AddMenu and used as parent
		/// arguments are indices into this list.
		/// </summary>
		private List<MenuItem> menuItems;
		/// <summary>
		/// All key bindings of the model; a command's keys are found by scanning this list for
		/// entries whose CommandItem is that command.
		/// </summary>
		private List<AcceleratorKey> acceleratorKeys;
		/// <summary>
		/// Refilled by GetChangedCommands; the item numbers it returns are indices into this list.
		/// </summary>
		private List<CommandItem> changedItems;

		/// <summary>
		/// Text of a category node that selects the list-all mode; matching is by node text, so
		/// only a menu added with exactly this name triggers it.
		/// </summary>
		private string AllCommandsText { get; set; }

		/// <summary>
		/// Key string built from the last key press in controlTextBoxAccel_KeyDown, for example
		/// "Ctrl+" followed by the converted key.
		/// </summary>
		private string accel;
		/// <summary>
		/// Display text supplied by the event handler via AcceleratorByUser; reset to empty before
		/// each request so a handler that does not answer yields empty text.
		/// </summary>
		private string userAccel;
		/// <summary>
		/// Cleared while TextBoxAccelTextChanged writes the text box itself, so the TextChanged
		/// handler does not re-enter it.
		/// </summary>
		private bool textChanged;
		
		private string messageUsed;
		private string messageReset;
		private string messageAdded;
		
		private UserControlComboBox comboBoxColumn;
		
		private OpenFileDialog openFileDialogAccelerator = null;
		private SaveFileDialog saveFileDialogAccelerator = null;

		/// <summary>
		/// Created on first use of the list button and reused afterwards, so its selection handler
		/// is subscribed only once.
		/// </summary>
		private FormAcceleratorList acceleratorlistControl;
		/// <summary>
		/// Joins several keys of one command in GetChangedCommands; Initialize resets it to ";;",
		/// so a value set through Separator is overwritten each time FillControls runs.
		/// </summary>
		private string separator;
		/// <summary>
		/// Index of the hidden System menu; it is 0 because that menu is always added to an empty
		/// list, both here and in Clear.
		/// </summary>
		private int menuSystem;


		/// <summary>
		/// The font has to be set before InitializeComponent so the designer-created children pick
		/// it up. All visible texts come from TrtMsg with a German fallback.
		/// </summary>
		public UserControlCustomizePageAccelerator()
		{
			Font = utilUIDotNet.utilUI.Fonts.DefaultFont;
			InitializeComponent();

			groupBoxCategories.Text = TrtMsg.Get(0, 9968, "Kategorien");
			groupBoxCommands.Text = TrtMsg.Get(0, 9969, "Befehl");
			groupBoxHotkey.Text = TrtMsg.Get(0, 9970, "Neuer Tastaturbefehl");
			controlLabelActualUsed.Text = TrtMsg.Get(0, 9971, "Derzeit verwendet für");
			controlLabelActualHotkeys.Text = TrtMsg.Get(0, 9972, "Aktuelle Tastaturbefehle");
			groupBoxDescription.Text = TrtMsg.Get(0, 6309, "Beschreibung");

			controlButtonAssign.Label = TrtMsg.Get(0, 9973, "Zuweisen");
			controlButtonDelete.Label = TrtMsg.Get(0, 2176, "Löschen");

			messageUsed = TrtMsg.Get(0, 9974, "Der gewünschte Tastaturbefehl wird bereits verwendet. Wird trotzdem zugewiesen, löscht das die aktuelle Belegung");
			messageReset = TrtMsg.Get(0, 9975, "Alle persönlichen Einstellungen der Tastaturbefehle werden verworfen und der Installationszustand wiederhergestellt. Nach der Bestätigung kann dieser Zustand nicht wiederhergestellt werden!");
			messageAdded = TrtMsg.Get(0, 9976, "Der gewünschte Tastaturbefehl ist diesem Eintrag bereits zugewiesen.");

			controlButtonAssign.TooltipText = controlButtonAssign.Label;
			controlButtonDelete.TooltipText = controlButtonDelete.Label;

			Text = TrtMsg.Get(0, 9727, "Tastaturbefehle");

			//Image List
			int imageWidth = utilUI.DpiScale.ScaledValue(16);
			int imageHeight = utilUI.DpiScale.ScaledValue(16);
			int searchImageWidth = utilUI.DpiScale.ScaledValue(24);
			int searchImageHeight = utilUI.DpiScale.ScaledValue(24);

			// Images are added to a shared list, so the stored indices are what identify them
			// later.
			imageList = utilUI.ResourceImageList;

			imageIndexSave = imageList.AddResource("win16save_", imageWidth, imageHeight, utilUI.Colors.TransparencyImage);
			imageIndexLoad = imageList.AddResource("win16open_", imageWidth, imageHeight, utilUI.Colors.TransparencyImage);
			imageIndexSearch = imageList.AddResource("search_file_", searchImageWidth, searchImageHeight, utilUI.Colors.TransparencyImage);

			controlButtonSave.Image = imageList[imageIndexSave];
			controlButtonOpen.Image = imageList[imageIndexLoad];
			controlButtonList.Image = imageList[imageIndexSearch];

			controlButtonSave.ButtonStyle = ButtonStyles.Normal;
			controlButtonOpen.ButtonStyle = ButtonStyles.Normal;
			controlButtonList.ButtonStyle = ButtonStyles.Normal;

			controlButtonSave.TooltipText = TrtMsg.Get(0, 9978, "Befehle speichern");
			controlButtonOpen.TooltipText = TrtMsg.Get(0, 9979, "Befehle laden");
			controlButtonList.TooltipText = TrtMsg.Get(0, 9980, "Befehle auflisten");

			controlTreeViewCategories.LabelEdit = false;
			controlTreeViewCategories.HighlightItems = true;
			controlTreeViewCategories.DrawMode = TreeViewDrawMode.OwnerDrawAll;
			controlTreeViewCategories.HideSelection = false;
			controlTreeViewCategories.FullRowSelect = true;
			controlTreeViewCategories.PathSeparator = ".";
			controlTreeViewCategories.FolderStyle = true;

			controlListViewCommand.Font = Font;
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
			controlListViewCommand.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			controlListViewCommand.View = System.Windows.Forms.View.Details;
			controlListViewCommand.ShowItemToolTips = true;

			ColumnHeader column = new ColumnHeader();
			// One column one pixel narrower than the client area.
			column.Width = controlListViewCommand.ClientRectangle.Width-1;
			column.Text = "";
			controlListViewCommand.ColumnResizeStyle = ColumnHeaderAutoResizeStyle.None;
			controlListViewCommand.Columns.Insert(0, column);

			// A combo box placed over the single column header switches between the current
			// category (index 0) and all commands (index 1).
			comboBoxColumn = new UserControlComboBox();
			comboBoxColumn.ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxColumn.Visible = true;
			comboBoxColumn.Font = Font;
			comboBoxColumn.Top = controlListViewCommand.Top;
			comboBoxColumn.Left = controlListViewCommand.Left;
			comboBoxColumn.Width = controlListViewCommand.ClientRectangle.Width-controlListViewCommand.Margin.Horizontal;
			comboBoxColumn.Items.Add(TrtMsg.Get(0, 9981, "Aktuelle Kategorie"));
			comboBoxColumn.Items.Add(TrtMsg.Get(0, 9982, "Alle anzeigen"));
			comboBoxColumn.SelectedIndex = 0;
			comboBoxColumn.SelectedIndexChanged += new System.EventHandler(this.comboBoxColumn_SelectedIndexChanged);
			controlListViewCommand.AddColumnControl(0, comboBoxColumn, false);
			comboBoxColumn.BringToFront();

			controlListBoxHotkeys.Scrollable = true;

			acceleratorlistControl = null;
			
			// The model lists must exist before AddMenu below, and systemAccelerators before
			// AddExcluseAccelerator adds to it.
			menuItems = new List<MenuItem>();
			acceleratorKeys = new List<AcceleratorKey>();
			changedItems = new List<CommandItem>();

			controlTextBoxAccel.TextChanged += new System.EventHandler(this.controlTextBoxAccel_TextChanged);

			menuSystem = AddMenu(TrtMsg.Get(0, 2039, "System"), -1, false, false);
			systemAccelerators = new List<SystemAccelerator>();

			// Reserved shortcuts; each is bound to a command only later, when a command with the
			// same name is added or FillSystemAccelerators runs.
			AddExcluseAccelerator("Ctrl+C", TrtMsg.Get(0, 2421, "Kopieren"), "");
			AddExcluseAccelerator("Ctrl+V", TrtMsg.Get(0, 9983, "Einfügen"), "");
			AddExcluseAccelerator("Ctrl+X", TrtMsg.Get(0, 3174, "Ausschneiden"), "");

			AllCommandsText = TrtMsg.Get(0, 10290, "Alle Befehle");

			// Must run last, since it resets editing state and the accelerator text box, whose
			// TextChanged handler is already attached.
			Initialize();
		}
	
		/// <summary>
		/// Resets editing state: no pending key, empty boxes, Assign and Delete disabled, and
		/// textChanged set so TextChanged events are handled again.
		/// </summary>
		private void Initialize()
		{
			accel = "";
			userAccel = "";
			textChanged = true;

			controlTextBoxAccel.Text = "";
			controlTextBoxFunction.Text = "";
			controlTextBoxFunction.Tag = null;
			controlButtonDelete.Enabled = false;
			separator = ";;";

			controlButtonAssign.Enabled = false;
		}
	
		/// <summary>
		/// Disposes the dialogs and the list form that this control created on demand, in addition
		/// to the designer components.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				SetAccelTextBoxEmpty();

				// A new delegate for the same target and method is equal to the subscribed one, so
				// this removes the earlier subscription.
				comboBoxColumn.SelectedIndexChanged -= new System.EventHandler(this.comboBoxColumn_SelectedIndexChanged);
				controlTextBoxAccel.TextChanged -= new System.EventHandler(this.controlTextBoxAccel_TextChanged);
				
				if (openFileDialogAccelerator != null)
				{
					openFileDialogAccelerator.Dispose();
				}
				
				if (saveFileDialogAccelerator != null)
				{
					saveFileDialogAccelerator.Dispose();
				}
				
				if (acceleratorlistControl != null)
				{
					acceleratorlistControl.Dispose();
				}
			}
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Returns the new menu's index, or -1 when the name is null or empty. A parent index
		/// outside the list makes the menu a root; for example, in the constructor -1 yields a root
		/// at index 0.
		/// </summary>
		public int AddMenu(string name, int parent, bool visible, bool showImages)
		{
			int index = -1;

			if (!string.IsNullOrEmpty(name))
			{
				MenuItem parentItem = null;

				if (parent > -1 && parent < menuItems.Count)
				{
					parentItem = menuItems[parent];
				}

				menuItems.Add(new MenuItem(name, parentItem, visible, showImages));
				index = menuItems.Count-1;
			}

			return index;
		}

		/// <summary>
		/// Returns the command's index inside the parent menu's Items, or -1 when the name is empty
		/// or the parent index is out of range. The index, not the command id, is what
		/// AddAcceleratorKey expects.
		/// </summary>
		public int AddCommand(string name, string toolTip, IntPtr symbol, int command, int parent, int type)
		{
			int index = -1;
			bool found = false;

			if (!string.IsNullOrEmpty(name) && parent > -1 && parent < menuItems.Count)
			{
				MenuItem menuItem = menuItems[parent];

				CommandItem commandItem = null;

				// A command id already present anywhere reuses that instance, so all menus that
				// list it share one item and one set of changes; the name and tooltip passed in
				// are then ignored.
				foreach (MenuItem mi in menuItems)
				{
					foreach (CommandItem ci in mi.Items)
					{
						if (ci.Command == command)
						{
							commandItem = ci;
							// A later call can still supply the image when the first registration
							// had none.
							if (ci.Symbol == IntPtr.Zero && symbol != IntPtr.Zero)
							{
								ci.Symbol = symbol;
							}
							found = true;
							break;
						}
						if (found) break;
					}
					if (found) break;
				}

				if (commandItem == null)
				{
					commandItem = new CommandItem(name, toolTip, symbol, command, menuItem, type);
				}

				// Reserved shortcuts are matched only against ordinary commands, by exact name;
				// each one is claimed by at most one command because Used is set here.
				if (type != Accelerator_Type_System)
				{
					foreach (SystemAccelerator sa in systemAccelerators)
					{
						if (!sa.Used && name.CompareTo(sa.Name) == 0)
						{
							if (commandItem.ToolTip.Length > 0)
							{
								commandItem.ToolTip += " " + sa.ToolTip;
							}
							else
							{
								commandItem.ToolTip = sa.ToolTip;
							}

							// Created non-editable, so the user can neither delete this binding
							// nor make Assign use it.
							acceleratorKeys.Add(new AcceleratorKey(sa.Accelerator, commandItem, false));
							sa.Used = true;

						}
					}
				}
				// Runs for reused items too, so calling twice for the same id and menu lists the
				// command twice there.
				menuItem.Items.Add(commandItem);
				index = menuItem.Items.Count-1;
			}

			return index;
		}
	
		/// <summary>
		/// Parameter command is the index returned by AddCommand, not the command id. Returns the
		/// new key's index; if the key string already exists, returns the index of that entry and
		/// adds nothing, even if it belongs to another command; out-of-range input returns -1.
		/// </summary>
		public int AddAcceleratorKey(string key, int command, int parent)
		{
			int index = -1;
			bool found = false;

			if (parent > -1 && parent < menuItems.Count)
			{
				MenuItem menuItem = menuItems[parent];

				if (command > -1 && command < menuItem.Items.Count)
				{
					AcceleratorKey accelKey = new AcceleratorKey(key, menuItem.Items[command]);

					// Index counts from -1, so a match at the third entry returns 2.
					foreach (AcceleratorKey ak in acceleratorKeys)
					{
						index += 1;
						if (accelKey.Key == ak.Key)
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
						acceleratorKeys.Add(accelKey);
						index = acceleratorKeys.Count-1;
					}
				}
			}

			return index;
		}
	
		/// <summary>
		/// Ignores entries with an empty name or key string; a null tooltip becomes empty so
		/// tooltip concatenation in AddCommand never sees null.
		/// </summary>
		private void AddExcluseAccelerator(string accelerator, string name, string toolTip)
		{
			if (name != null && name.Length > 0 && accelerator != null && accelerator.Length > 0)
			{
				toolTip = toolTip ?? "";

				systemAccelerators.Add(new SystemAccelerator(accelerator, name, toolTip));
			}
		}
		
		/// <summary>
		/// Empties the model and the controls but keeps the reserved shortcuts, marking them unused
		/// again so the next AddCommand or FillSystemAccelerators can bind them.
		/// </summary>
		public void Clear()
		{
			SetAccelTextBoxEmpty();

			menuItems.Clear();
			acceleratorKeys.Clear();
			changedItems.Clear();

			controlTreeViewCategories.Nodes.Clear();
			controlListViewCommand.Items.Clear();
			controlListBoxHotkeys.Items.Clear();
	
			controlTextBoxAccel.Text = "";
			controlTextBoxFunction.Text = "";
			labelDescription.Text = "";

			// Re-adds the hidden System menu, which lands at index 0 again because menuItems was
			// just cleared.
			menuSystem = AddMenu(TrtMsg.Get(0, 2039, "System"), -1, false, false);

			foreach (SystemAccelerator sa in systemAccelerators)
			{
				sa.Used = false;
			}
		}
	
		/// <summary>
		/// Binds each reserved shortcut that no ordinary command claimed to a generated entry in
		/// the hidden System menu; already-used ones are skipped, so repeated calls add nothing
		/// twice.
		/// </summary>
		public void FillSystemAccelerators()
		{
			foreach (SystemAccelerator sa in systemAccelerators)
			{
				if (!sa.Used)
				{
					// Ids count down from -1 by list position, so Ctrl+C, Ctrl+V and Ctrl+X become
					// -1, -2 and -3 and never collide with each other in AddCommand's id search.
					int command = AddCommand(sa.Name, sa.ToolTip, IntPtr.Zero, -1 - systemAccelerators.IndexOf(sa), menuSystem, Accelerator_Type_System);
					AddAcceleratorKey(sa.Accelerator, command, menuSystem);
					sa.Used = true;
				}
			}
		}
			
		/// <summary>
		/// Rebuilds the page from the model; selecting the first root node fires AfterSelect, which
		/// fills the command list.
		/// </summary>
		private void FillControls()
		{
			Initialize();

			FillSystemAccelerators();

			controlTreeViewCategories.BeginUpdate();
			controlTreeViewCategories.Nodes.Clear();
			SetTreeViewNodes(null);
			if (controlTreeViewCategories.Nodes.Count > 0)
			{
				controlTreeViewCategories.SelectedNode = controlTreeViewCategories.Nodes[0];
			}
			controlTreeViewCategories.EndUpdate();
		}
			
		/// <summary>
		/// Returns, for each flagged command in menu order, its index in ChangedItems and all its
		/// key strings joined by the separator, for example "A;;B" for two keys. A flagged command
		/// with no keys left gets an empty string.
		/// </summary>
		public void GetChangedCommands(out List<int> items, out List<string> keys)
		{
			items = new List<int>();
			keys = new List<string>();
			// Cleared first so that the indices in items start at 0 and match ChangedItems
			// exactly.
			changedItems.Clear();
			string key;

			foreach (MenuItem mi in menuItems)
			{
				foreach (CommandItem ci in mi.Items)
				{
					if (ci.HasChanged())
					{
						key = "";
						foreach (AcceleratorKey ak in acceleratorKeys)
						{
							if (ak.CommandItem == ci)
							{
								if (key.Length > 0)
								{
									key += separator;
								}
								key += ak.Key;
							}
						}
						changedItems.Add(ci);
						items.Add(changedItems.Count-1);
						keys.Add(key);
					}
				}
			}
		}
		
		/// <summary>
		/// Clearing accel first means the text box change that follows finds text equal to accel
		/// and causes no lookup.
		/// </summary>
		private void SetAccelTextBoxEmpty()
		{
			accel = "";
			controlTextBoxAccel.Text = "";
		}

		/// <summary>
		/// Separator used by GetChangedCommands; see the note on the separator field about
		/// Initialize resetting it.
		/// </summary>
		public string Separator
		{
			get
			{
				return separator;
			}
			set
			{
				separator = value;
			}
		}
		/// <summary>
		/// Valid only after GetChangedCommands has filled it; the list instance stays the same, and
		/// its content is replaced on each call.
		/// </summary>
		public List<CommandItem> ChangedItems
		{
			get
			{
				return changedItems;
			}
		}
		/// <summary>
		/// Recursively adds visible menus whose Parent is the menu tagged on parentNode, or root
		/// menus when it is null. Children of a hidden menu are never reached, since recursion only
		/// descends from nodes it added.
		/// </summary>
		private void SetTreeViewNodes(MultiSelTreeNode parentNode)
		{
			MenuItem parent = null;

			if (parentNode != null && parentNode.Tag != null && parentNode.Tag is MenuItem)
			{
				parent = (MenuItem)parentNode.Tag;
			}

			foreach (MenuItem mi in menuItems)
			{
				if (mi.Parent == parent && mi.Visible)
				{
					MultiSelTreeNode treeNode = new MultiSelTreeNode();
					treeNode.Text = mi.Name;
					treeNode.Tag = mi;
					treeNode.ImageIndex = 0;
					treeNode.NodeFont = Font;

					if (parentNode != null)
					{
						parentNode.Nodes.Add(treeNode);
					}
					else
					{
						controlTreeViewCategories.Nodes.Add(treeNode);
					}
					SetTreeViewNodes(treeNode);
				}
			}
		}
	
		/// <summary>
		/// Depth-first search of the tree for the node tagged with menuItem; selecting it fires
		/// AfterSelect, which reloads the command list. A hidden menu has no node, so nothing
		/// changes.
		/// </summary>
		private void GetTreeViewNodeFromMenuItem(MenuItem menuItem)
		{
			MenuItem item = null;
			bool foundNode = false;

			if (controlTreeViewCategories.Nodes.Count > 0)
			{
				TreeNode node = controlTreeViewCategories.Nodes[0];

				while (node != null && !foundNode)
				{
					if (node.Tag != null && node.Tag is MenuItem)
					{
						item = (MenuItem)node.Tag;
						if (menuItem == item)
						{
							controlTreeViewCategories.SelectedNode = node;
							controlTreeViewCategories.SelectedNode.EnsureVisible();
							foundNode = true;
						}
					}
					if (!foundNode)
					{
						if (node.Nodes.Count > 0)
						{
							GetSubTreeViewNodeFromMenuItem(node.Nodes[0], menuItem, out foundNode);
						}
						node = node.NextNode;
					}
				}
			}
		}
		
		/// <summary>
		/// Walks the siblings starting at node and their subtrees, reporting through foundNode so
		/// the caller stops too.
		/// </summary>
		private void GetSubTreeViewNodeFromMenuItem(TreeNode node, MenuItem menuItem, out bool foundNode)
		{
			MenuItem item = null;
			foundNode = false;

			while (node != null && !foundNode)
			{
				if (node.Tag != null && node.Tag is MenuItem)
				{
					item = (MenuItem)node.Tag;
					if (menuItem == item)
					{
						controlTreeViewCategories.SelectedNode = node;
						controlTreeViewCategories.SelectedNode.EnsureVisible();
						foundNode = true;
					}
				}
				if (!foundNode)
				{
					if (node.Nodes.Count > 0)
					{
						GetSubTreeViewNodeFromMenuItem(node.Nodes[0], menuItem, out foundNode);
					}
					node = node.NextNode;
				}
			}
		}
	
		/// <summary>
		/// Always empties the list first, so a node without a menu tag leaves it blank.
		/// </summary>
		private void GetCommandsFromTreeNode(TreeNode parentNode)
		{
			controlListViewCommand.Items.Clear();

			if (parentNode != null && parentNode.Tag != null && parentNode.Tag is MenuItem)
			{
				GetCommandsFromMenuItem((MenuItem)parentNode.Tag);
			}
		}
		
		/// <summary>
		/// Lists the menu's commands in insertion order and selects the first, which fires
		/// ItemSelectionChanged and loads that command's keys.
		/// </summary>
		private void GetCommandsFromMenuItem(MenuItem menuItem)
		{
			controlListViewCommand.BeginUpdate();

			if (menuItem != null)
			{
				if (menuItem.Items.Count > 0)
				{
					foreach (CommandItem item in menuItem.Items)
					{
						ListViewItem lvItem = new ListViewItem();

						if (item.Symbol != IntPtr.Zero && menuItem.ShowImages)
						{
							// A new bitmap is added to the list view's image list on every fill.
							System.Drawing.Bitmap bmp = System.Drawing.Image.FromHbitmap(item.Symbol);
							lvItem.ImageIndex = controlListViewCommand.ImageList.AddBitmap(bmp, utilUI.Colors.TransparencyImage);
						}

						lvItem.Text = item.Name;
						lvItem.Tag = item;
						lvItem.ToolTipText = item.ToolTip;
						if (menuItem.Items[0] == item)
						{
							lvItem.Selected = true;
						}
						else
						{
							lvItem.Selected = false;
						}

						controlListViewCommand.Items.Add(lvItem);
					}
					// The combo is resized and brought back to the front after filling, so it
					// stays on top of the column header.
					comboBoxColumn.Width = controlListViewCommand.ClientRectangle.Width;
					comboBoxColumn.Refresh();
					comboBoxColumn.BringToFront();
				}
			}
			controlListViewCommand.EndUpdate();
		}
	
		/// <summary>
		/// Runs only when the text box differs from accel and a converter is subscribed. It asks
		/// the handler for the display text of accel and shows it, then shows the first command
		/// bound to that key, keeping the AcceleratorKey in the function box's Tag. Assign uses
		/// that Tag to detect a key already in use.
		/// </summary>
		public void TextBoxAccelTextChanged()
		{
			if (controlTextBoxAccel.Text != accel && AccelChangedDotNetEvent != null)
			{
				// Prevents the text assignment below from re-entering through
				// controlTextBoxAccel_TextChanged.
				textChanged = false;
				userAccel = "";
				// The handler is expected to call AcceleratorByUser during this call; otherwise
				// userAccel stays empty and the box is cleared.
				AccelChangedDotNetEvent(this, new AccelTextChangedEventArgs(accel));
				
				controlTextBoxAccel.Text = userAccel;
				controlTextBoxFunction.Text = "";
				controlTextBoxFunction.Tag = null;
				foreach (AcceleratorKey ak in acceleratorKeys)
				{
					if (ak.Key == accel && ak.CommandItem != null)
					{
						controlTextBoxFunction.Text = ak.CommandItem.Name;
						controlTextBoxFunction.Tag = ak;
						break;
					}
				}
				textChanged = true;
			}
		}

		/// <summary>
		/// Callback for the AccelChangedDotNetEvent handler; the value is read right after the
		/// event returns.
		/// </summary>
		public void AcceleratorByUser(string accel)
		{
			if (userAccel != accel)
			{
				userAccel = accel;
			}
		}
		
		/// <summary>
		/// For an ordinary category the combo is reset to index 0 before the list is filled, and
		/// for the all-commands category it is switched to 1 afterwards, so in both cases the last
		/// fill matches the mode.
		/// </summary>
		private void controlTreeViewCategories_AfterSelect(object sender, TreeViewEventArgs e)
		{
			bool allCommands = e.Node.Text.Equals(AllCommandsText);
			SetAccelTextBoxEmpty();

			if (!allCommands)
			{
				comboBoxColumn.SelectedIndex = 0;
			}
			GetCommandsFromTreeNode(e.Node);

			if (allCommands)
			{
				comboBoxColumn.SelectedIndex = 1;
			}
		}
		
		/// <summary>
		/// Rebuilds the hotkey list for the selected command, showing each non-deleted key by its
		/// display text and keeping the AcceleratorKey in the row's Tag.
		/// </summary>
		private void controlListViewCommand_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			SetAccelTextBoxEmpty();

			if (e.Item != null && e.Item.Tag != null && e.Item.Tag is CommandItem)
			{
				CommandItem commandItem = (CommandItem)e.Item.Tag;
				labelDescription.Text = commandItem.ToolTip;

				controlListBoxHotkeys.Items.Clear();
				
				// Without a converter no display text exists, so no rows are added.
				if (acceleratorKeys.Count > 0 && AccelChangedDotNetEvent != null)
				{
					foreach (AcceleratorKey ak in acceleratorKeys)
					{
						if (ak.Deleted == false && ak.CommandItem == commandItem)
						{
							AccelChangedDotNetEvent(this, new AccelTextChangedEventArgs(ak.Key));

							int index = controlListBoxHotkeys.Items.Count;
							controlListBoxHotkeys.Items.Add(userAccel);
							controlListBoxHotkeys.Items[index].Tag = ak;
						}
					}
				}

				// accel was just cleared, so this mainly clears a stale text box and function
				// field.
				TextBoxAccelTextChanged();
				e.Item.EnsureVisible();
			}
		}
		
		/// <summary>
		/// Builds accel from modifiers in the fixed order Ctrl, Alt, Shift plus the converted key
		/// code, and decides whether Assign may be enabled. A press of a modifier alone leaves
		/// Assign disabled; Backspace clears the key.
		/// </summary>
		private void controlTextBoxAccel_KeyDown(object sender, KeyEventArgs e)
		{
			accel = "";
			controlTextBoxAccel.Select();

			if (e.Control)
			{
				accel = "Ctrl+";
			}
			if (e.Alt)
			{
				accel += "Alt+";
			}
			if (e.Shift)
			{
				accel += "Shift+";
			}
			
			if (e.KeyCode == Keys.Back)
			{
				accel = "";
			}

			controlButtonAssign.Enabled = false;

			if (e.KeyCode != Keys.ShiftKey &&
				e.KeyCode != Keys.ControlKey &&
				e.KeyCode != Keys.Menu &&
				e.KeyCode != Keys.Back)
			{
				bool enabled = true;
				accel += KeyConverter.ToVirtualKey(e.KeyCode);
				// The last matching binding decides; typing a key held by a non-editable binding
				// keeps Assign disabled.
				foreach (AcceleratorKey ak in acceleratorKeys)
				{
					if (ak.Key.CompareTo(accel) == 0)
					{
						enabled = ak.IsEnabled;
					}
				}

				// Without modifiers only key values above 111 can enable Assign, and then only if
				// KeyConverter.IsSingleKey accepts the key. Shift alone on a lower key value
				// leaves it disabled.
				if (e.Modifiers == 0 && e.KeyValue > 111)
				{
					//not allowed to assign just "a" key
					if (enabled)
					{
						enabled = KeyConverter.IsSingleKey(e.KeyCode);
					}
					controlButtonAssign.Enabled = enabled;
				}
				else if (e.Control || e.Alt)
				{
					// With Ctrl or Alt any key except Escape and Tab can be assigned.
					if (e.KeyCode != Keys.Escape && e.KeyCode != Keys.Tab)
					{
						controlButtonAssign.Enabled = enabled;
					}
				}
			}
			TextBoxAccelTextChanged();
		}
						
		/// <summary>
		/// Empty text and writes made by TextBoxAccelTextChanged itself are ignored.
		/// </summary>
		private void controlTextBoxAccel_TextChanged(object sender, EventArgs e)
		{
			if (textChanged && controlTextBoxAccel.Text.Length > 0)
			{
				TextBoxAccelTextChanged();
			}
		}
		/// <summary>
		/// Delete is enabled only if every selected key is editable; once one non-editable key is
		/// seen, enabled stays false.
		/// </summary>
		private void controlListBoxHotkeys_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool enabled = true;

			SetAccelTextBoxEmpty();
			if (controlListBoxHotkeys.SelectedItems.Count > 0)
			{
				foreach (ListViewItem item in controlListBoxHotkeys.SelectedItems)
				{
					if (item.Tag != null && item.Tag is AcceleratorKey && enabled)
					{
						enabled = ((AcceleratorKey)item.Tag).IsEnabled;
					}
				}
				controlButtonDelete.Enabled = enabled;
			}
			else
			{
				controlButtonDelete.Enabled = false;
			}
		}
		
		/// <summary>
		/// Same check as on selection change, repeated when the list gains focus so the Delete
		/// button matches the current selection.
		/// </summary>
		private void controlListBoxHotkeys_Enter(object sender, EventArgs e)
		{
			bool enabled = true;

			SetAccelTextBoxEmpty();
			if (controlListBoxHotkeys.SelectedItems.Count > 0)
			{
				foreach (ListViewItem item in controlListBoxHotkeys.SelectedItems)
				{
					if (item.Tag != null && item.Tag is AcceleratorKey && enabled)
					{
						enabled = ((AcceleratorKey)item.Tag).IsEnabled;
					}
				}
				controlButtonDelete.Enabled = enabled;
			}
			else
			{
				controlButtonDelete.Enabled = false;
			}
	
		}
				
		/// <summary>
		/// Index 0 lists the selected category's commands in their own order; index 1 lists every
		/// distinct command of all menus, hidden System entries included, sorted by name and
		/// without images. Nothing is listed unless a category node is selected.
		/// </summary>
		private void comboBoxColumn_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetAccelTextBoxEmpty();

			if (controlTreeViewCategories.SelectedNode != null && controlTreeViewCategories.SelectedNode.Tag != null && controlTreeViewCategories.SelectedNode.Tag is MenuItem)
			{
				MenuItem menuItem = (MenuItem)controlTreeViewCategories.SelectedNode.Tag;
				controlListViewCommand.Items.Clear();

				if (comboBoxColumn.SelectedIndex == 0)
				{
					controlListViewCommand.Sorting = SortOrder.None;
					GetCommandsFromMenuItem(menuItem);
				}
				else
				{
					List<CommandItem> added = new List<CommandItem>();
					bool addItem = true;
					controlListViewCommand.Sorting = SortOrder.Ascending;

					foreach (MenuItem mi in menuItems)
					{
						foreach (CommandItem ci in mi.Items)
						{
							addItem = true;

							// Duplicates are compared by reference, which catches commands shared
							// between menus by AddCommand.
							foreach (CommandItem addci in added)
							{
								if (addci == ci)
								{
									addItem = false;
									break;
								}
							}
							if (addItem)
							{
								ListViewItem lvItem = new ListViewItem();
								lvItem.Text = ci.Name;
								lvItem.Tag = ci;
								lvItem.ToolTipText = ci.ToolTip;
								controlListViewCommand.Items.Add(lvItem);
								added.Add(ci);
							}
						}
					}
					controlListViewCommand.Sort();
				}
			}
		}
		
		/// <summary>
		/// Needs exactly one selected command. If the typed key already appears in its hotkey list,
		/// the user is told and nothing changes. A key bound elsewhere is moved after confirmation,
		/// marking both commands changed; a free key becomes a new binding.
		/// </summary>
		private void controlButtonAssign_Click(object sender, EventArgs e)
		{
			if (controlListViewCommand.SelectedItems.Count == 1 && controlListViewCommand.SelectedItems[0].Tag != null && controlListViewCommand.SelectedItems[0].Tag is CommandItem)
			{
				bool canAssign = true;
				int index;

				CommandItem ci = (CommandItem)controlListViewCommand.SelectedItems[0].Tag;

				// Compares display texts, so it relies on the converter giving the same text for
				// the same key.
				foreach (ListViewItem item in controlListBoxHotkeys.Items)
				{
					if (item.Text.Equals(controlTextBoxAccel.Text))
					{
						MessageControl.ShowInformation(messageAdded, "");
						canAssign = false;
					}
				}

				if (canAssign)
				{
					AcceleratorKey ak = null;

					if (controlTextBoxFunction.Tag != null && controlTextBoxFunction.Tag is AcceleratorKey)
					{
						ak = (AcceleratorKey)controlTextBoxFunction.Tag;
						
						if (ak != null && !ak.Deleted)
						{
							// Cancel drops the move, and ak becomes null so nothing is added
							// below.
							if (MessageControl.ShowOkCancel(messageUsed, "") == DialogResult.OK)
							{
								ak.CommandItem.Changed();
								ak.CommandItem = ci;
							}
							else
							{
								ak = null;
							}
						}
					}
					else if (accel.Length > 0)
					{
						// New bindings are editable and go straight into the model.
						ak = new AcceleratorKey(accel, ci);
						acceleratorKeys.Add(ak);
					}

					if (ak != null)
					{
						ci.Changed();
						index = controlListBoxHotkeys.Items.Count;
						controlListBoxHotkeys.Items.Add(controlTextBoxAccel.Text);
						controlListBoxHotkeys.Items[index].Tag = ak;

						// Clearing accel makes the following call refresh the text box to the
						// display text of an empty key and clear the function field.
						accel = "";
						TextBoxAccelTextChanged();
					}
				}
			}
		}
		
		/// <summary>
		/// Removes the selected bindings from the model and the list, flagging their commands
		/// changed.
		/// </summary>
		private void controlButtonDelete_Click(object sender, EventArgs e)
		{
			SetAccelTextBoxEmpty();
			if (controlListBoxHotkeys.SelectedIndices.Count > 0)
			{
				// Runs from the highest selected index down, so each RemoveAt leaves the indices
				// still to be processed unchanged.
				for (int index=controlListBoxHotkeys.SelectedIndices.Count-1; index >= 0; index--)
				{
					object tag = controlListBoxHotkeys.Items[controlListBoxHotkeys.SelectedIndices[index]].Tag;

					if (tag != null)
					{
						AcceleratorKey ak = tag as AcceleratorKey;

						if (ak != null)
						{
							ak.CommandItem.Changed();
							acceleratorKeys.Remove(ak);
						}
					}
					controlListBoxHotkeys.Items.RemoveAt(controlListBoxHotkeys.SelectedIndices[index]);
				}
			}
			this.Refresh();
		}

		/// <summary>
		/// Closes without raising any event, so the edits are not reported.
		/// </summary>
		private void controlButtonCancel_Click(object sender, EventArgs e)
		{
			if (ParentForm != null)
			{
				ParentForm.Close();
			}
		}
		
		private void controlButtonOk_Click(object sender, EventArgs e)
		{
			if (AccelDataDotNetEvent != null)
			{
				// Reports the save request before closing, while the model is still intact.
				AccelDataDotNetEvent(this, new AccelSaveEventArgs());
			}

			if (ParentForm != null)
			{
				ParentForm.Close();
			}
		}
		
		/// <summary>
		/// Runs only with a data handler subscribed. The dialog is created once, limited to
		/// existing .ehk files, and reused.
		/// </summary>
		private void controlButtonOpen_Click(object sender, EventArgs e)
		{
			SetAccelTextBoxEmpty();

			if (AccelDataDotNetEvent != null)
			{
				if (openFileDialogAccelerator == null)
				{
					openFileDialogAccelerator = new OpenFileDialog();
					openFileDialogAccelerator.DefaultExt = "ehk";
					openFileDialogAccelerator.Filter = "EHK|*.ehk";
					openFileDialogAccelerator.Multiselect = false;
					openFileDialogAccelerator.CheckPathExists = true;
					openFileDialogAccelerator.CheckFileExists = true;
					openFileDialogAccelerator.AddExtension = true;
				}

				if (openFileDialogAccelerator.ShowDialog() == DialogResult.OK)
				{
					AccelDataDotNetEvent(this, new AccelFileLoadEventArgs(openFileDialogAccelerator.FileName));
					// Rebuilds the page from whatever the model holds after the handler returns.
					FillControls();
				}
			}
		}
		
		/// <summary>
		/// Like open, but the dialog asks before overwriting. The page is not refilled, since
		/// saving does not change the model here.
		/// </summary>
		private void controlButtonSave_Click(object sender, EventArgs e)
		{
			SetAccelTextBoxEmpty();

			if (AccelDataDotNetEvent != null)
			{
				if (saveFileDialogAccelerator == null)
				{
					saveFileDialogAccelerator = new SaveFileDialog();
					saveFileDialogAccelerator.DefaultExt = "ehk";
					saveFileDialogAccelerator.Filter = "EHK|*.ehk";
					saveFileDialogAccelerator.ValidateNames = true;
					saveFileDialogAccelerator.OverwritePrompt = true;
					saveFileDialogAccelerator.CheckPathExists = true;
					saveFileDialogAccelerator.CheckFileExists = false;
					saveFileDialogAccelerator.CreatePrompt = false;
				}

				if (saveFileDialogAccelerator.ShowDialog() == DialogResult.OK)
				{
					AccelDataDotNetEvent(this, new AccelFileSaveEventArgs(saveFileDialogAccelerator.FileName));
				}
			}
		}
		
		/// <summary>
		/// Fills the accelerator list form with each distinct command and a comma-separated list of
		/// its key display texts, then shows it modally. Only the first row gets true as its third
		/// argument.
		/// </summary>
		private void controlButtonList_Click(object sender, EventArgs e)
		{
			List<CommandItem> commandItems = new List<CommandItem>();

			SetAccelTextBoxEmpty();

			if (acceleratorlistControl == null)
			{
				acceleratorlistControl = new FormAcceleratorList();
				acceleratorlistControl.ItemSelectionChanged += new FormAcceleratorList.ItemSelectionChangedEventHandler(this.listControl_ItemSelectionChanged);
			}

			acceleratorlistControl.ClearListItems();
			string names;
			int count = 0;

			foreach (MenuItem mi in menuItems)
			{
				foreach (CommandItem ci in mi.Items)
				{
					// IndexOf compares the shared CommandItem instances, so a command listed in
					// several menus appears once.
					if (commandItems.IndexOf(ci) == -1)
					{
						names = "";

						// Without an AccelChangedDotNetEvent subscriber no key text is known, so
						// the keys column stays empty, as the hotkey list does.
						foreach (AcceleratorKey ak in acceleratorKeys)
						{
							if (!ak.Deleted && ak.CommandItem == ci && AccelChangedDotNetEvent != null)
							{
								if (names.Length > 0)
								{
									names += ", ";
								}
								AccelChangedDotNetEvent(this, new AccelTextChangedEventArgs(ak.Key));
								names += userAccel;
							}
						}

						acceleratorlistControl.AddListItem(ci, names, count == 0);
						commandItems.Add(ci);
						count += 1;
					}
				}
			}

			
			acceleratorlistControl.ShowDialog();
		}
		
		/// <summary>
		/// Asks for confirmation, then sends ResetAllEventArgs through AccelChangedDotNetEvent and
		/// rebuilds the page from the model the handler leaves behind.
		/// </summary>
		private void controlButtonResetAll_Click(object sender, EventArgs e)
		{
			SetAccelTextBoxEmpty();

			if (AccelChangedDotNetEvent != null)
			{
				if (MessageControl.ShowOkCancel(messageReset, "") == DialogResult.OK)
				{
					AccelChangedDotNetEvent(this, new ResetAllEventArgs());
					FillControls();
				}
			}
		}
			
		/// <summary>
		/// Shows a command picked in the list form. In category mode it first selects the command's
		/// Parent menu, which reloads the list through AfterSelect, then selects the matching row.
		/// If none matches and checkAll is set, it selects the all-commands node and tries once
		/// more with checkAll false, so the recursion stops after one retry.
		/// </summary>
		private void listControl_ItemSelectionChanged(CommandItem command, bool checkAll)
		{
			SetAccelTextBoxEmpty();

			if (command != null)
			{
				if (comboBoxColumn.SelectedIndex == 0)
				{
					GetTreeViewNodeFromMenuItem(command.Parent);
				}
				controlListViewCommand.Refresh();

				ListViewItem lvItem;
				bool found = false;

				// Rows are matched by their CommandItem reference, not by name.
				for (int i=0; i < controlListViewCommand.Items.Count; i++)
				{
					lvItem = controlListViewCommand.Items[i];
					if (lvItem.Tag != null && lvItem.Tag is CommandItem && (CommandItem)lvItem.Tag == command)
					{
						controlListViewCommand.Items[i].Selected = true;
						controlListViewCommand.Items[i].EnsureVisible();
						found = true;
						break;
					}
				}

				if (!found & checkAll)
				{
					foreach (TreeNode node in controlTreeViewCategories.Nodes)
					{
						if (node.Text.Equals(AllCommandsText))
						{
							controlTreeViewCategories.SelectedNode = node;
							break;
						}
					}
					this.listControl_ItemSelectionChanged(command, false);
				}
			}
		}
		
		/// <summary>
		/// The page is refilled from the model each time it is shown.
		/// </summary>
		private void UserControlCustomizePageAccelerator_VisibleChanged(object sender, EventArgs e)
		{
			if (Visible)
			{
				FillControls();
			}
		}
	}
}
