/*
 * Shows a dialog that lists external assembly references, one row per
 * ControlAssemblyListViewItemData, colored by load state. The user can filter rows by state and
 * give selected rows an action (reload, reintegrate, no action) or a new file path. A caller
 * assigns ListViewItems, which rebuilds the rows. Each row's Tag is the caller's own data object,
 * so the action buttons, the context menu and the path change edit those objects in place. Button
 * enabling is recomputed from the selection on each UpdateAction event, and the filter states and
 * column widths are saved through UtConfig under the form's name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CutilDotNet.Translation;
using utilUIDotNet.Config;
using utilUIDotNet.Controls;
using utilUIDotNet.Forms;
using static utilUIDotNet.utilUI;
using cadUIDotNet.Manager.Assembly;
using cadUIDotNet.Dialogs.Go;
using System.IO;
using utilUIDotNet.Util;

namespace cadUIDotNet.Manager
{
    #region FormMgrExtAssembly
    /// <summary>
    /// Modal manager form built on FormDialog; OK and Cancel only set DialogResult and close, since
    /// every edit has already been written into the row data objects.
    /// </summary>
    public class FormMgrExtAssembly : FormDialog
    {
        // data items
        protected ColumnHeader headerName;
        /// <summary>
        /// Column objects are kept as fields so that SetControlMessages, LoadUIConfig and
        /// SaveUIConfig can reach each column directly instead of by its index.
        /// </summary>
        protected ColumnHeader headerPath;
        protected ColumnHeader headerTime;
        protected ColumnHeader headerModTime;
        protected ColumnHeader headerStatus;
        /// <summary>
        /// Backing list for ListViewItems; its elements are the same objects stored in the row
        /// Tags, so edits made in the dialog show up in this list.
        /// </summary>
        protected List<ControlAssemblyListViewItemData> listViewItems;

        #region INIT

        /// <summary>
        /// Sets up the list view, then the columns, localized texts and button images, and finally
        /// the button states; the columns must exist before SetControlMessages writes their header
        /// texts.
        /// </summary>
        public FormMgrExtAssembly()
            : base()
        {

            InitializeComponent();

            // Turned off so that closing the dialog closes the form instead of only hiding it.
            HideOnClose = false;

            // setup the list view
            this.controlListView.VirtualMode = false;
            this.controlListView.LabelWrap = false;
            this.controlListView.LabelEdit = false;
            // Owner drawing is on because the list view draws its rows itself.
            this.controlListView.OwnerDraw = true;
            this.controlListView.HideSelection = false;
            this.controlListView.FullRowSelect = true;
            this.controlListView.HeaderStyle = ColumnHeaderStyle.Clickable;
            this.controlListView.View = View.Details;
            // No sorting, so rows keep the order of listViewItems and the subitem indices match
            // the column order.
            this.controlListView.Sorting = SortOrder.None;
            this.controlListView.GridLines = false;
            this.controlListView.MultiSelect = true;
            this.controlListView.ColumnResizeStyle =  ColumnHeaderAutoResizeStyle.HeaderSize;
            // Context menu clicks are routed here; only the "ChangePath" entry is handled by this
            // form.
            this.controlListView.ToolStripItemClicked += controlListView_ToolStripItemClicked;
            // UpdateAction is the event that refreshes which action buttons are enabled.
            this.controlListView.UpdateAction += controlListView_UpdateAction;

            // create the column headers
            headerName = new ColumnHeader();
            // The insert order fixes the subitem indices used later: 0 name, 1 status, 2 load
            // time, 3 modification time, 4 path. FillControl adds subitems in this order and
            // UpdateItemValues writes by these indices.
            this.controlListView.Columns.Insert(0, headerName);

            headerStatus = new ColumnHeader();
            this.controlListView.Columns.Insert(1, headerStatus);

            headerTime = new ColumnHeader();
            this.controlListView.Columns.Insert(2, headerTime);

            headerModTime = new ColumnHeader();
            this.controlListView.Columns.Insert(3, headerModTime);

            headerPath = new ColumnHeader();
            // The path header gets its text here, while the other four headers get theirs in
            // SetControlMessages.
            headerPath.Text = TrtMsg.Get(TrtMsg.Group.EXP_HOST, 5471, "Pfad");
            this.controlListView.Columns.Insert(4, headerPath);

            // resize the columns
            foreach (ColumnHeader h in this.controlListView.Columns)
            {
                // Splits the client width evenly over the five columns, for example 500 pixels
                // gives 100 each, with integer division dropping any remainder; widths stored in
                // the configuration replace these in LoadUIConfig.
                h.Width = controlListView.ClientRectangle.Width / this.controlListView.Columns.Count;
            }

            listViewItems = new List<ControlAssemblyListViewItemData>();

            // positionate on primary screen
            Point p = new Point(0, 0);
            // Centers the form on the primary screen; for a screen whose right edge is 1920 and a
            // form 585 wide, X = 960 - 292 = 668.
            p.X = Screen.PrimaryScreen.Bounds.Right / 2 - Width / 2;
            p.Y = Screen.PrimaryScreen.Bounds.Bottom / 2 - Height / 2;
            Location = p;

            SetControlMessages();

            // The button images come from the list view's own image list at the same indices that
            // controlButtonAction_Click assigns to rows, so each button shows the icon its action
            // puts on a row.
            ResourceImageList il = controlListView.ImageList;
            controlButtonReload.TooltipText = TrtMsg.Get(TrtMsg.Group.EXP_HOST, 10024, "Neu laden");
            controlButtonReload.Image = il[controlListView.ImgIndexReload];
            controlButtonReintegrate.TooltipText = TrtMsg.Get(TrtMsg.Group.EXP_HOST, 10030, "Eingliedern");
            controlButtonReintegrate.Image = il[controlListView.ImgIndexReintegrate];
            controlButtonChangePath.TooltipText = TrtMsg.Get(TrtMsg.Group.EXP_HOST, 10052, "Pfad ändern");
            controlButtonChangePath.Image = il[controlListView.ImgIndexPathChange];
            controlButtonNoAction.TooltipText = TrtMsg.Get(TrtMsg.Group.EXP_HOST, 10029, "Keine Aktion");
            controlButtonNoAction.Image = il[controlListView.ImgIndexNothing];

            // The list is empty at this point, so this call disables all four action buttons.
            EnableActionControlButtons();
        }

        /// <summary>
        /// Works out which action buttons apply to the current selection. With nothing selected,
        /// all four are disabled. Otherwise change path and no action are always enabled. Any
        /// selected FAILED row disables reload, and a FAILED row that is also not loaded disables
        /// reintegrate as well.
        /// </summary>
        private void EnableActionControlButtons()
        {
            bool maySetNoAction = true,
                    mayReload = true,
                    mayReintegrate = true,
                    mayChangePath = true;

            if (controlListView == null || controlListView.SelectedItems == null || controlListView.SelectedItems.Count == 0)
            {
                controlButtonReload.Enabled = false;
                controlButtonReintegrate.Enabled = false;
                controlButtonChangePath.Enabled = false;
                controlButtonNoAction.Enabled = false;
                return;
            }

            foreach (ListViewItem item in controlListView.SelectedItems)
            {
                // Rows whose Tag is not a ControlAssemblyListViewItemData are ignored and do not
                // restrict any button.
                if (item.Tag is ControlAssemblyListViewItemData && ((ControlAssemblyListViewItemData)item.Tag).State == ControlAssemblyListViewItemData.FAILED)
                {
                    mayReload = false;
                    if (((ControlAssemblyListViewItemData)item.Tag).Loaded == false)
                    {
                        mayReintegrate = false;
                    }
                }
            }

            controlButtonReload.Enabled = mayReload;
            controlButtonReintegrate.Enabled = mayReintegrate;
            controlButtonChangePath.Enabled = mayChangePath;
            controlButtonNoAction.Enabled = maySetNoAction;
        }

        void controlListView_UpdateAction(object sender, EventArgs e)
        {
            EnableActionControlButtons();
        }
        /// <summary>
        /// A Tag that is not a string becomes an empty tag, so such a menu item does nothing here.
        /// </summary>
        void controlListView_ToolStripItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            object itemTag = e.ClickedItem.Tag;
            string tag = "";

            if (itemTag is string) tag = (string)itemTag;

            if (tag == "ChangePath")
            {
                changePath();
            }
        }

        /// <summary>
        /// Writes the translated texts over the designer defaults; TrtMsg.Get takes a group, a
        /// message number and a fallback text.
        /// </summary>
        private void SetControlMessages()
        {
            this.Text = TrtMsg.Get(TrtMsg.Group.EXP_HOST, 9731, "Externe Referenzen verwalten");

            this.groupBoxFilter.Text = TrtMsg.Get(TrtMsg.Group.EXP_HOST, 2038, "Filter");
            checkBoxShowFailed.Text = TrtMsg.Get(TrtMsg.Group.EXP_HOST, 10037, "Fehlende Referenzen");
            checkBoxShowNewer.Text = TrtMsg.Get(TrtMsg.Group.EXP_HOST, 10038, "Veränderte Referenzen");
            checkBoxShowOk.Text = TrtMsg.Get(TrtMsg.Group.EXP_HOST, 10039, "Aktuelle Referenzen");

            okButton.Text = TrtMsg.Get(TrtMsg.Group.EXP_HOST,255,"OK");
            cancelButton.Text = TrtMsg.Get(TrtMsg.Group.EXP_HOST,333,"Abbrechen");

            headerName.Text = TrtMsg.Get(TrtMsg.Group.EXP_HOST, 2376, "Name");
            headerTime.Text = TrtMsg.Get(TrtMsg.Group.EXP_HOST, 10040, "Zuletzt geladen");
            headerModTime.Text = TrtMsg.Get(TrtMsg.Group.EXP_HOST, 10041, "Änderungsdatum Datei");
            headerStatus.Text = TrtMsg.Get(TrtMsg.Group.EXP_HOST, 2142, "Status");
        }

        #endregion INIT

        /// <summary>
        /// The setter compares references, so assigning the same list instance again does not
        /// rebuild the rows; assigning null clears them.
        /// </summary>
        public List<ControlAssemblyListViewItemData> ListViewItems
        {
            get
            {
                return listViewItems;
            }
            set
            {
                if (listViewItems != value)
                {
                    listViewItems = value;
                    FillControl();
                }
            }
        }

        /// <summary>
        /// Rebuilds every row from listViewItems. Loaded rows are drawn in the default color, in
        /// the warning color when CHANGED, or in the invalid color when FAILED. Rows that are not
        /// loaded are gray, or red and struck out when FAILED. The same rule is repeated in
        /// UpdateItemValues.
        /// </summary>
        private void FillControl()
        {
            controlListView.ClearItems();
            if (listViewItems != null)
                foreach (ControlAssemblyListViewItemData data in listViewItems)
                {
                    // Every row starts with the "nothing" image, whatever the Action already
                    // stored in its data.
                    ListViewItem item = new ListViewItem("", controlListView.ImgIndexNothing);
                    item.Tag = data;
                    Color color = utilUIDotNet.utilUI.Colors.DefaultTextColor;
                    Font font = utilUIDotNet.utilUI.Fonts.DefaultFont;

                    // set the font, back and fore color
                    if (data.Loaded)
                    {

                        switch (data.State)
                        {
                            case ControlAssemblyListViewItemData.CHANGED:
                                color = utilUIDotNet.utilUI.Colors.WarningTextColor;
                                break;
                            case ControlAssemblyListViewItemData.FAILED:
                                color = utilUIDotNet.utilUI.Colors.InvalidTextColor;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        if (data.State == ControlAssemblyListViewItemData.FAILED)
                        {
                            color = utilUIDotNet.utilUI.Colors.InvalidTextColor;
                            font = utilUIDotNet.utilUI.Fonts.StrikeOutFont;
                        }
                        else
                        {
                            color = SystemColors.GrayText;
                        }

                    }

                    item.ForeColor = color;
                    item.Font = font;

                    item.Text = data.Name;
                    // The item's color and font apply to the whole row, and the subitems are also
                    // given the same color and font.
                    item.UseItemStyleForSubItems = true;

                    // The subitems are added in column order: status, last load time, modification
                    // time, path.
                    item.SubItems.Add(data.AssemblyState, color, SystemColors.Control, font);
                    item.SubItems.Add(data.LastLoadTimeString, color, SystemColors.Control, font);
                    item.SubItems.Add(data.LastModTimeString, color, SystemColors.Control, font);
                    item.SubItems.Add(data.Path, color, SystemColors.Control, font);

                    // Called before the item is added to the list view.
                    controlListView.SetItemToolTipText(item);
                    controlListView.Items.Add(item);
                }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Shared click handler for all four action buttons. Change path leaves at once to its own
        /// dialog. Otherwise the button selects an action code and an image index, and no action is
        /// the fallback for any other sender. Each selected row gets that image, and its data
        /// object gets that Action.
        /// </summary>
        private void controlButtonAction_Click(object sender, EventArgs e)
        {
            if (sender != null && controlListView.SelectedItems != null && controlListView.SelectedItems.Count > 0)
            {
                int action = 0;
                int imageIndex = 0;

                if (sender == controlButtonChangePath)
                {
                    changePath();
                    return;
                }

                if (sender == controlButtonReload)
                {
                    action = ControlAssemblyListViewItemData.RELOAD;
                    imageIndex = controlListView.ImgIndexReload;
                }
                else if (sender == controlButtonReintegrate)
                {
                    action = ControlAssemblyListViewItemData.REINTEGRATE;
                    imageIndex = controlListView.ImgIndexReintegrate;
                }
                else
                {
                    action = ControlAssemblyListViewItemData.NOTHING;
                    imageIndex = controlListView.ImgIndexNothing;
                }

                foreach (ListViewItem item in controlListView.SelectedItems)
                {
                    controlListView.SetItemToolTipText(item);

                    if (item.ImageIndex != imageIndex)
                        item.ImageIndex = imageIndex;

                    // The Action is written straight into the caller's data object; this is how
                    // the chosen action reaches the caller.
                    if (item.Tag is ControlAssemblyListViewItemData && ((ControlAssemblyListViewItemData)item.Tag).Action != action)
                        ((ControlAssemblyListViewItemData)item.Tag).Action = action;
                }
            }
        }

        private void checkBoxShowNewer_CheckedChanged(object sender, EventArgs e)
        {
            // Hiding and showing rows by state is done by the list view; each check box controls
            // one state.
            controlListView.SetShowState(ControlAssemblyListViewItemData.CHANGED, checkBoxShowNewer.Checked);
        }

        private void checkBoxShowOk_CheckedChanged(object sender, EventArgs e)
        {
            controlListView.SetShowState(ControlAssemblyListViewItemData.OK, checkBoxShowOk.Checked);
        }

        private void checkBoxShowFailed_CheckedChanged(object sender, EventArgs e)
        {
            controlListView.SetShowState(ControlAssemblyListViewItemData.FAILED, checkBoxShowFailed.Checked);
        }

        /// <summary>
        /// Lets the user point the selected rows at a new location. With one row, a file dialog
        /// opens on its current path and that path is replaced completely. With several rows, the
        /// longest common leading part of their paths is cut back to a directory, and then only
        /// that directory part of each path is replaced. Returns true only when the chosen target
        /// exists and the rows were updated.
        /// </summary>
        private bool changePath()
        {
            bool result = false;
            bool chooseDir = false;
            string pathIntersection = "";

            if (controlListView.SelectedItems.Count > 0)
            {
                if (controlListView.SelectedItems.Count > 1)
                {
                    chooseDir = true;
                }

                // get the common leading part of the selected paths
                if (controlListView.SelectedItems[0].Tag is ControlAssemblyListViewItemData)
                {
                    pathIntersection = ((ControlAssemblyListViewItemData)controlListView.SelectedItems[0].Tag).Path;
                }

                // Reduces the prefix character by character and stops early once it is empty. The
                // comparison is case sensitive, so "C:\Lib" and "c:\lib" share no prefix at all.
                for (int i = 1; i < controlListView.SelectedItems.Count && pathIntersection != ""; i++)
                {
                    if (controlListView.SelectedItems[i].Tag is ControlAssemblyListViewItemData)
                    {
                        ControlAssemblyListViewItemData data = (ControlAssemblyListViewItemData)controlListView.SelectedItems[i].Tag;

                        CharEnumerator e1 = pathIntersection.GetEnumerator();
                        CharEnumerator e2 = data.Path.GetEnumerator();
                        string tmp = String.Empty;

                        while (e1.MoveNext() && e2.MoveNext())
                        {
                            if (e1.Current == e2.Current)
                                tmp += e1.Current.ToString();
                            else
                                break;
                        }

                        // Example: "C:\a\bx.dll" and "C:\a\by.dll" give "C:\a\b", because the x
                        // and y differ.
                        pathIntersection = tmp;
                    }
                }

                // open dialog
                int pos = -1, ret;
                string dir = pathIntersection;

                if (chooseDir)
                {
                    // Cuts the prefix back to just after its last backslash, so that only whole
                    // directory names are replaced. From "C:\a\b" the last backslash is at 3,
                    // which is not 5, so the result is "C:\a\". A prefix that already ends in a
                    // backslash stays as it is.
                    if ((pos = pathIntersection.LastIndexOf('\\')) != pathIntersection.Length - 1)
                        pathIntersection = pathIntersection.Remove(pos + 1);
                    dir = pathIntersection;

                    // If the common directory does not exist, the dialog starts in the directory
                    // named by the environment variable HD_Z.
                    if (!Directory.Exists(dir))
                        dir = Environment.GetEnvironmentVariable("HD_Z");
                }

                if (chooseDir)
                {
                    // A return of 0 is taken as a confirmed choice; a trailing backslash is then
                    // added so that the suffix of each path can be joined straight after it.
                    if ((ret = GoDialog.FsGoDirSelect(TrtMsg.Get(TrtMsg.Group.EXP_HOST, 10052, "Pfad ändern"), true, ref dir, "externassemblydir")) == 0)
                        if (dir[dir.Length - 1] != '\\')
                            dir += "\\";
                }
                else
                {
                    // In single selection, dir is the full current path of the row, which the file
                    // dialog uses as its starting value.
                    ret = GoDialog.FsGoFileSelect(TrtMsg.Get(TrtMsg.Group.EXP_HOST, 10052, "Pfad ändern"), true, ref dir, "externassembly");
                }

                if (ret == 0)
                {
                    // The choice is checked again on disk; if it is neither a file nor a
                    // directory, no row is changed and an error is shown.
                    if (File.Exists(dir) || Directory.Exists(dir))
                    {
                        foreach (ListViewItem item in controlListView.SelectedItems)
                        {
                            if (item.Tag is ControlAssemblyListViewItemData)
                            {
                                ControlAssemblyListViewItemData data = (ControlAssemblyListViewItemData)item.Tag;
                                // The chosen target replaces the common prefix. Continuing the
                                // example, choosing "D:\lib" gives "D:\lib\" + "bx.dll". With one
                                // row the suffix is empty, so the chosen file becomes the whole
                                // path.
                                data.Path = dir + data.Path.Substring(pathIntersection.Length);

                                // The modification time is read again from the new file. If the
                                // file is missing, the time is marked invalid, and
                                // UpdateItemValues then keeps the row's previous State.
                                if (File.Exists(data.Path))
                                {
                                    data.LastModTime = System.IO.File.GetLastWriteTime(data.Path);
                                    data.LastModTimeValid = true;
                                }
                                else
                                {
                                    data.LastModTimeValid = false;
                                }

                                UpdateItemValues(item, data);
                            }
                        }

                        result = true;
                    }
                    else
                    {
                        MessageControl.ShowError(TrtMsg.Get(TrtMsg.Group.EXP_HOST, 10051, "Datei oder Verzeichnis nicht gefunden!"), TrtMsg.Get(TrtMsg.Group.EXP_HOST, 936, "ERROR"));
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Refreshes one existing row after its path has changed. When the modification time is
        /// valid, State is worked out again: load time earlier than modification time gives
        /// CHANGED, and anything else, including equal times, gives OK. The color and font follow
        /// the same rule as FillControl.
        /// </summary>
        private void UpdateItemValues(ListViewItem item, ControlAssemblyListViewItemData itemData)
        {
            Color color = utilUIDotNet.utilUI.Colors.DefaultTextColor;
            Font font = utilUIDotNet.utilUI.Fonts.DefaultFont;

            if (itemData.LastModTimeValid)
            {
                if (itemData.LastLoadTime < itemData.LastModTime)
                {
                    itemData.State = ControlAssemblyListViewItemData.CHANGED;
                }
                else
                {
                    itemData.State = ControlAssemblyListViewItemData.OK;
                }
            }

            // set the font, back and fore color
            if (itemData.Loaded)
            {
                switch (itemData.State)
                {
                    case ControlAssemblyListViewItemData.CHANGED:
                        color = utilUIDotNet.utilUI.Colors.WarningTextColor;
                        break;
                    case ControlAssemblyListViewItemData.FAILED:
                        color = utilUIDotNet.utilUI.Colors.InvalidTextColor;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                if (itemData.State == ControlAssemblyListViewItemData.FAILED)
                {
                    color = utilUIDotNet.utilUI.Colors.InvalidTextColor;
                    font = utilUIDotNet.utilUI.Fonts.StrikeOutFont;
                }
                else
                {
                    color = SystemColors.GrayText;
                }
            }

            // Indices follow the column order set in the constructor; the name in subitem 0 and
            // the load time in subitem 2 are not rewritten here.
            item.SubItems[1].Text = itemData.AssemblyState;
            item.SubItems[3].Text = itemData.LastModTimeString;
            item.SubItems[4].Text = itemData.Path;
            item.ForeColor = color;
            item.Font = font;

            // The color and font are also copied onto every subitem, so the whole row looks the
            // same as one built by FillControl.
            foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
            {
                subItem.ForeColor = color;
                subItem.Font = font;
            }
        }

        #region UI-CONFIG

        /// <summary>
        /// Applies stored values only when GetBool or GetInt returns 0; any other result leaves the
        /// designer default, so a missing key leaves all three check boxes checked and the column
        /// widths as the constructor set them.
        /// </summary>
        protected override void LoadUIConfig()
        {
            // Stored settings are read only when the form is in the USE_EXISTING state, which the
            // designer sets.
            if (this.FormState == ConfigState.USE_EXISTING)
            {
                using (UtConfig ini = new UtConfig(this.Name))
                {
                    bool bShowFailed = true;
                    bool bShowNewer = true;
                    bool bShowOk = true;
                    // One variable is reused for all five widths; each read that succeeds
                    // overwrites it before it is used.
                    int tmpwidth = 0;

                    if (ini.GetBool("showok", ref bShowOk) == 0)
                    {
                        checkBoxShowOk.Checked = bShowOk;
                    }
                    if (ini.GetBool("shownewer", ref bShowNewer) == 0)
                    {
                        checkBoxShowNewer.Checked = bShowNewer;
                    }
                    if (ini.GetBool("showfailed", ref bShowFailed) == 0)
                    {
                        checkBoxShowFailed.Checked = bShowFailed;
                    }
                    if (ini.GetInt("headername_width", ref tmpwidth) == 0)
                    {
                        headerName.Width = tmpwidth;
                    }
                    if (ini.GetInt("headermodtime_width", ref tmpwidth) == 0)
                    {
                        headerModTime.Width = tmpwidth;
                    }
                    if (ini.GetInt("headerloadtime_width", ref tmpwidth) == 0)
                    {
                        headerTime.Width = tmpwidth;
                    }
                    if (ini.GetInt("headerpath_width", ref tmpwidth) == 0)
                    {
                        headerPath.Width = tmpwidth;
                    }
                    if (ini.GetInt("headerstatus_width", ref tmpwidth) == 0)
                    {
                        headerStatus.Width = tmpwidth;
                    }
                }
            }

            base.LoadUIConfig();
        }

        /// <summary>
        /// Writes the same keys that LoadUIConfig reads, so the filter and column widths are
        /// restored the next time the form opens with USE_EXISTING.
        /// </summary>
        protected override void SaveUIConfig()
        {
            if (this.FormState == ConfigState.USE_EXISTING)
            {
                using (UtConfig ini = new UtConfig(this.Name))
                {
                    bool bShowFailed = checkBoxShowFailed.Checked;
                    bool bShowNewer = checkBoxShowNewer.Checked;
                    bool bShowOk = checkBoxShowOk.Checked;
                    ini.ChgBool("showok", bShowOk);
                    ini.ChgBool("shownewer", bShowNewer);
                    ini.ChgBool("showfailed", bShowFailed);

                    ini.ChgInt("headername_width", headerName.Width);
                    ini.ChgInt("headermodtime_width", headerModTime.Width);
                    ini.ChgInt("headerloadtime_width", headerTime.Width);
                    ini.ChgInt("headerpath_width", headerPath.Width);
                    ini.ChgInt("headerstatus_width", headerStatus.Width);
                }
            }

            base.SaveUIConfig();
        }

        #endregion UI-CONFIG

        #region WINFORM-CODE
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose, not from a
            // finalizer, and base.Dispose runs afterward in both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows-Form-Designer-generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            cancelButton = new Button();
            okButton = new Button();
            panelButtons = new Panel();
            groupBoxAction = new GroupBox();
            controlButtonNoAction = new ControlButton();
            controlButtonChangePath = new ControlButton();
            controlButtonReintegrate = new ControlButton();
            controlButtonReload = new ControlButton();
            groupBoxFilter = new GroupBox();
            checkBoxShowNewer = new CheckBox();
            checkBoxShowFailed = new CheckBox();
            checkBoxShowOk = new CheckBox();
            controlListView = new ControlAssemblyListView(components);
            panelButtons.SuspendLayout();
            groupBoxAction.SuspendLayout();
            groupBoxFilter.SuspendLayout();
            SuspendLayout();
            // 
            // cancelButton
            // 
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.Location = new Point(482, 71);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 1;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += cancelButton_Click;
            // 
            // okButton
            // 
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Location = new Point(401, 71);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 3;
            okButton.Text = "Ok";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += okButton_Click;
            // 
            // panelButtons
            // 
            panelButtons.Controls.Add(groupBoxAction);
            panelButtons.Controls.Add(groupBoxFilter);
            panelButtons.Controls.Add(okButton);
            panelButtons.Controls.Add(cancelButton);
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Location = new Point(0, 284);
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(569, 103);
            panelButtons.TabIndex = 4;
            // 
            // groupBoxAction
            // 
            groupBoxAction.Controls.Add(controlButtonNoAction);
            groupBoxAction.Controls.Add(controlButtonChangePath);
            groupBoxAction.Controls.Add(controlButtonReintegrate);
            groupBoxAction.Controls.Add(controlButtonReload);
            groupBoxAction.Location = new Point(210, 0);
            groupBoxAction.Name = "groupBoxAction";
            groupBoxAction.Size = new Size(90, 91);
            groupBoxAction.TabIndex = 8;
            groupBoxAction.TabStop = false;
            groupBoxAction.Text = "AR#2996#Aktionen";
            // 
            // controlButtonNoAction
            // 
            controlButtonNoAction.ButtonStyle = ButtonStyles.ButtonWithImage;
            controlButtonNoAction.Image = null;
            controlButtonNoAction.Label = "";
            controlButtonNoAction.Location = new Point(48, 56);
            controlButtonNoAction.Name = "controlButtonNoAction";
            controlButtonNoAction.Size = new Size(36, 26);
            controlButtonNoAction.TabIndex = 6;
            controlButtonNoAction.TooltipText = "CAD#10029#Keine Aktion";
            controlButtonNoAction.UseVisualStyleBackColor = true;
            controlButtonNoAction.Click += controlButtonAction_Click;
            // 
            // controlButtonChangePath
            // 
            controlButtonChangePath.ButtonStyle = ButtonStyles.ButtonWithImage;
            controlButtonChangePath.Image = null;
            controlButtonChangePath.Label = "";
            controlButtonChangePath.Location = new Point(6, 56);
            controlButtonChangePath.Name = "controlButtonChangePath";
            controlButtonChangePath.Size = new Size(36, 26);
            controlButtonChangePath.TabIndex = 5;
            controlButtonChangePath.TooltipText = "CAD#10052#Pfad ändern";
            controlButtonChangePath.UseVisualStyleBackColor = true;
            controlButtonChangePath.Click += controlButtonAction_Click;
            // 
            // controlButtonReintegrate
            // 
            controlButtonReintegrate.ButtonStyle = ButtonStyles.ButtonWithImage;
            controlButtonReintegrate.Image = null;
            controlButtonReintegrate.Label = "";
            controlButtonReintegrate.Location = new Point(48, 19);
            controlButtonReintegrate.Name = "controlButtonReintegrate";
            controlButtonReintegrate.Size = new Size(36, 26);
            controlButtonReintegrate.TabIndex = 4;
            controlButtonReintegrate.TooltipText = "CAD#10030#Eingliedern";
            controlButtonReintegrate.UseVisualStyleBackColor = true;
            controlButtonReintegrate.Click += controlButtonAction_Click;
            // 
            // controlButtonReload
            // 
            controlButtonReload.ButtonStyle = ButtonStyles.ButtonWithImage;
            controlButtonReload.Image = null;
            controlButtonReload.Label = "";
            controlButtonReload.Location = new Point(6, 19);
            controlButtonReload.Name = "controlButtonReload";
            controlButtonReload.Size = new Size(36, 26);
            controlButtonReload.TabIndex = 3;
            controlButtonReload.TooltipText = "CAD#10024#Neu laden";
            controlButtonReload.UseVisualStyleBackColor = true;
            controlButtonReload.Click += controlButtonAction_Click;
            // 
            // groupBoxFilter
            // 
            groupBoxFilter.Controls.Add(checkBoxShowNewer);
            groupBoxFilter.Controls.Add(checkBoxShowFailed);
            groupBoxFilter.Controls.Add(checkBoxShowOk);
            groupBoxFilter.Location = new Point(12, 0);
            groupBoxFilter.Name = "groupBoxFilter";
            groupBoxFilter.Size = new Size(192, 91);
            groupBoxFilter.TabIndex = 7;
            groupBoxFilter.TabStop = false;
            groupBoxFilter.Text = "Filter";
            // 
            // checkBoxShowNewer
            // 
            checkBoxShowNewer.AutoSize = true;
            checkBoxShowNewer.Checked = true;
            checkBoxShowNewer.CheckState = CheckState.Checked;
            checkBoxShowNewer.Location = new Point(16, 42);
            checkBoxShowNewer.Name = "checkBoxShowNewer";
            checkBoxShowNewer.Size = new Size(139, 17);
            checkBoxShowNewer.TabIndex = 4;
            checkBoxShowNewer.Text = "Veränderte Baugruppen";
            checkBoxShowNewer.UseVisualStyleBackColor = true;
            checkBoxShowNewer.CheckedChanged += checkBoxShowNewer_CheckedChanged;
            // 
            // checkBoxShowFailed
            // 
            checkBoxShowFailed.AutoSize = true;
            checkBoxShowFailed.Checked = true;
            checkBoxShowFailed.CheckState = CheckState.Checked;
            checkBoxShowFailed.Location = new Point(16, 65);
            checkBoxShowFailed.Name = "checkBoxShowFailed";
            checkBoxShowFailed.Size = new Size(131, 17);
            checkBoxShowFailed.TabIndex = 6;
            checkBoxShowFailed.Text = "Fehlende Baugruppen";
            checkBoxShowFailed.UseVisualStyleBackColor = true;
            checkBoxShowFailed.CheckedChanged += checkBoxShowFailed_CheckedChanged;
            // 
            // checkBoxShowOk
            // 
            checkBoxShowOk.AutoSize = true;
            checkBoxShowOk.Checked = true;
            checkBoxShowOk.CheckState = CheckState.Checked;
            checkBoxShowOk.Location = new Point(16, 19);
            checkBoxShowOk.Name = "checkBoxShowOk";
            checkBoxShowOk.Size = new Size(125, 17);
            checkBoxShowOk.TabIndex = 5;
            checkBoxShowOk.Text = "Aktuelle Baugruppen";
            checkBoxShowOk.UseVisualStyleBackColor = true;
            checkBoxShowOk.CheckedChanged += checkBoxShowOk_CheckedChanged;
            // 
            // controlListView
            // 
            controlListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            controlListView.CheckBoxes = true;
            controlListView.ColumnResizeStyle = ColumnHeaderAutoResizeStyle.None;
            controlListView.FilterEmptyElement = -1;
            controlListView.FullRowSelect = true;
            controlListView.Location = new Point(12, 12);
            controlListView.Name = "controlListView";
            controlListView.OwnerDraw = true;
            controlListView.ScaledImages = false;
            controlListView.SearchText = "";
            controlListView.ShowItemToolTips = true;
            controlListView.Size = new Size(545, 266);
            controlListView.TabIndex = 2;
            controlListView.UseCompatibleStateImageBehavior = false;
            // 
            // FormMgrExtAssembly
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(569, 387);
            Controls.Add(panelButtons);
            Controls.Add(controlListView);
            FormState = utilUIDotNet.Forms.ConfigState.USE_EXISTING;
            MinimizeBox = false;
            MinimumSize = new Size(500, 200);
            Name = "FormMgrExtAssembly";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Verwalten von externen Baugruppen";
            panelButtons.ResumeLayout(false);
            groupBoxAction.ResumeLayout(false);
            groupBoxFilter.ResumeLayout(false);
            groupBoxFilter.PerformLayout();
            ResumeLayout(false);

        }

        #endregion Windows-Form-Designer-generated code

        /// <summary>
        /// Container passed to the ControlAssemblyListView constructor in InitializeComponent and
        /// disposed in Dispose.
        /// </summary>
        private IContainer components;
        private Button cancelButton;
        /// <summary>
        /// The list view holds the image list and image indices that the constructor and the action
        /// buttons use, and it raises UpdateAction and ToolStripItemClicked.
        /// </summary>
        private ControlAssemblyListView controlListView;
        private Button okButton;
        private Panel panelButtons;
        private CheckBox checkBoxShowFailed;
        private CheckBox checkBoxShowOk;
        private CheckBox checkBoxShowNewer;
        private GroupBox groupBoxFilter;
        private GroupBox groupBoxAction;
        /// <summary>
        /// All four action buttons share controlButtonAction_Click, which tells them apart by
        /// comparing the sender's reference.
        /// </summary>
        private ControlButton controlButtonReload;
        private ControlButton controlButtonChangePath;
        private ControlButton controlButtonReintegrate;
        private ControlButton controlButtonNoAction;

        #endregion WINFORM-CODE
    }
    #endregion FormMgrExtAssembly
}
