/*
 * Builds the two context menus that FormMgrStorey hands to its tree and table views: one set as
 * each view's ElementContextMenu and one as its ElementItemContextMenu. Both strips are created
 * with the components container rather than added to this control's Controls, and they are reached
 * only through the two read-only properties. The constructor then tags each command item with a
 * ushort id from MgrStoreyContextMenuCommand or MgrStoreyContextMenuItemCommand, so a click
 * handler can tell items apart by Tag. Separators get no id, and the two strips keep their
 * designer string tags.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using utilUIDotNet.Controls;

namespace cadUIDotNet.Manager
{
    [ToolboxItem(true)]
    public class UserControlMgrStoreyContextMenu : UserControl
    {
        /// <summary>
        /// Passed to both strip constructors and disposed in Dispose.
        /// </summary>
        private IContainer components;
        private ControlContextMenuStrip controlContextMenuStrip;
        private ToolStripMenuItem toolStripMenuItemSetAllVisible;
        private ToolStripMenuItem toolStripMenuItemSetAllInvisible;
        private ToolStripSeparator toolStripSeparatorNewGroup;
        private ToolStripMenuItem toolStripMenuItemInvertVisible;
        private ToolStripMenuItem toolStripMenuItemSaveAll;
        private ToolStripMenuItem toolStripMenuItemLoadAll;
        private ToolStripMenuItem toolStripMenuItemReloadAll;
        private ToolStripSeparator toolStripSeparatorSort;
        private ControlContextMenuStrip controlContextMenuStripForItems;
        private ToolStripMenuItem toolStripMenuItemForItemsName;
        private ToolStripMenuItem toolStripMenuItemForItemsVisibleBlding;
        private ToolStripMenuItem toolStripMenuItemForItemsSave;
        private ToolStripMenuItem toolStripMenuItemForItemsUnload;
        private ToolStripMenuItem toolStripMenuItemForItemsLoad;
        private ToolStripSeparator toolStripSeparatorNew;
        private ToolStripMenuItem toolStripMenuItemForItemsInvisible;
        private ToolStripMenuItem toolStripMenuItemForItemsVisible;
        private ToolStripMenuItem toolStripMenuItemForItemsLock;
        private ToolStripMenuItem toolStripMenuItemDisplayMenu;
        private ToolStripMenuItem toolStripMenuItemTreeView;
        private ToolStripMenuItem toolStripMenuItemShowText;
        private ToolStripMenuItem toolStripMenuItemChangeCol;
        private ToolStripMenuItem toolStripMenuItemForItemsReload;
        private ToolStripMenuItem toolStripMenuItemForItemsVisibleOnly;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItemHideGrid;
        private ToolStripMenuItem toolStripMenuItemForItemsUnlock;

        public ControlContextMenuStrip ControlContextMenuStrip => controlContextMenuStrip;

        public ControlContextMenuStrip ControlContextMenuStripForItems => controlContextMenuStripForItems;

        /// <summary>
        /// Tags are assigned after InitializeComponent. This overwrites the designer's
        /// "Add"/"Delete" string tags on several items with ushort command ids, the constants of
        /// MgrStoreyContextMenuCommand (1001–1024) and MgrStoreyContextMenuItemCommand (1101–1111).
        /// </summary>
        public UserControlMgrStoreyContextMenu()
        {
            InitializeComponent();
            toolStripMenuItemSetAllVisible.Tag = MgrStoreyContextMenuCommand.Visible;
            toolStripMenuItemSetAllInvisible.Tag = MgrStoreyContextMenuCommand.Invisible;
            toolStripMenuItemInvertVisible.Tag = MgrStoreyContextMenuCommand.Invert;
            toolStripMenuItemSaveAll.Tag = MgrStoreyContextMenuCommand.SaveAll;
            toolStripMenuItemLoadAll.Tag = MgrStoreyContextMenuCommand.LoadAll;
            toolStripMenuItemReloadAll.Tag = MgrStoreyContextMenuCommand.ReloadAll;
            toolStripMenuItemDisplayMenu.Tag = MgrStoreyContextMenuCommand.DisplayMenu;
            toolStripMenuItemTreeView.Tag = MgrStoreyContextMenuCommand.TreeView;
            toolStripMenuItemShowText.Tag = MgrStoreyContextMenuCommand.ShowText;
            toolStripMenuItemChangeCol.Tag = MgrStoreyContextMenuCommand.ChangeCol;
            toolStripMenuItemHideGrid.Tag = MgrStoreyContextMenuCommand.HideGrid;
            toolStripMenuItemForItemsName.Tag = MgrStoreyContextMenuItemCommand.Name;
            toolStripMenuItemForItemsVisible.Tag = MgrStoreyContextMenuItemCommand.Visible;
            toolStripMenuItemForItemsInvisible.Tag = MgrStoreyContextMenuItemCommand.Invisible;
            toolStripMenuItemForItemsVisibleOnly.Tag = MgrStoreyContextMenuItemCommand.VisibleOnly;
            toolStripMenuItemForItemsVisibleBlding.Tag = MgrStoreyContextMenuItemCommand.VisibleBlding;
            toolStripMenuItemForItemsLock.Tag = MgrStoreyContextMenuItemCommand.Lock;
            toolStripMenuItemForItemsUnlock.Tag = MgrStoreyContextMenuItemCommand.Unlock;
            toolStripMenuItemForItemsSave.Tag = MgrStoreyContextMenuItemCommand.Save;
            toolStripMenuItemForItemsLoad.Tag = MgrStoreyContextMenuItemCommand.Load;
            toolStripMenuItemForItemsReload.Tag = MgrStoreyContextMenuItemCommand.Reload;
            toolStripMenuItemForItemsUnload.Tag = MgrStoreyContextMenuItemCommand.Unload;
        }

        /// <summary>
        /// Disposes the container holding both strips before the base control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The general strip holds nine entries, two of them separators, and its last entry opens a
        /// four-item settings submenu. The per-item strip holds thirteen entries, two of them
        /// separators. The general Invisible and Invert items start hidden even though the
        /// constructor tags them. ShowText, ChangeCol and HideGrid flip their own Checked state on
        /// click through CheckOnClick, so a handler can read the new state from the item; TreeView
        /// does not.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            controlContextMenuStrip = new utilUIDotNet.Controls.ControlContextMenuStrip(components);
            toolStripMenuItemSetAllVisible = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemSetAllInvisible = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemInvertVisible = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparatorNewGroup = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemSaveAll = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemLoadAll = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemReloadAll = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparatorSort = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemDisplayMenu = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemTreeView = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemShowText = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemChangeCol = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemHideGrid = new System.Windows.Forms.ToolStripMenuItem();
            controlContextMenuStripForItems = new utilUIDotNet.Controls.ControlContextMenuStrip(components);
            toolStripMenuItemForItemsName = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemForItemsVisible = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemForItemsInvisible = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemForItemsVisibleOnly = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemForItemsVisibleBlding = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemForItemsLock = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemForItemsUnlock = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparatorNew = new System.Windows.Forms.ToolStripSeparator();
            toolStripMenuItemForItemsSave = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemForItemsLoad = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemForItemsReload = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItemForItemsUnload = new System.Windows.Forms.ToolStripMenuItem();
            controlContextMenuStrip.SuspendLayout();
            controlContextMenuStripForItems.SuspendLayout();
            SuspendLayout();
            controlContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[9] { toolStripMenuItemSetAllVisible, toolStripMenuItemSetAllInvisible, toolStripMenuItemInvertVisible, toolStripSeparatorNewGroup, toolStripMenuItemSaveAll, toolStripMenuItemLoadAll, toolStripMenuItemReloadAll, toolStripSeparatorSort, toolStripMenuItemDisplayMenu });
            controlContextMenuStrip.Name = "contextMenuStripTree";
            controlContextMenuStrip.Size = new System.Drawing.Size(273, 192);
            controlContextMenuStrip.Tag = "Add";
            toolStripMenuItemSetAllVisible.Name = "toolStripMenuItemSetAllVisible";
            toolStripMenuItemSetAllVisible.Size = new System.Drawing.Size(272, 22);
            toolStripMenuItemSetAllVisible.Text = "CAD#5629#Alle Geschosse aufbauen";
            toolStripMenuItemSetAllInvisible.Name = "toolStripMenuItemSetAllInvisible";
            toolStripMenuItemSetAllInvisible.Size = new System.Drawing.Size(272, 22);
            toolStripMenuItemSetAllInvisible.Text = "CAD#4738#Alles unsichtbar";
            toolStripMenuItemSetAllInvisible.Visible = false;
            toolStripMenuItemInvertVisible.Name = "toolStripMenuItemInvertVisible";
            toolStripMenuItemInvertVisible.Size = new System.Drawing.Size(272, 22);
            toolStripMenuItemInvertVisible.Text = "CAD#4739#Sichtbarkeit invertieren";
            toolStripMenuItemInvertVisible.Visible = false;
            toolStripSeparatorNewGroup.Name = "toolStripSeparatorNewGroup";
            toolStripSeparatorNewGroup.Size = new System.Drawing.Size(269, 6);
            toolStripMenuItemSaveAll.Name = "toolStripMenuItemSaveAll";
            toolStripMenuItemSaveAll.Size = new System.Drawing.Size(272, 22);
            toolStripMenuItemSaveAll.Text = "CAD#5623#Alle Geschosse speichern";
            toolStripMenuItemLoadAll.Name = "toolStripMenuItemLoadAll";
            toolStripMenuItemLoadAll.Size = new System.Drawing.Size(272, 22);
            toolStripMenuItemLoadAll.Tag = "Add";
            toolStripMenuItemLoadAll.Text = "CAD#5624#Alle Geschosse laden";
            toolStripMenuItemReloadAll.Name = "toolStripMenuItemReloadAll";
            toolStripMenuItemReloadAll.Size = new System.Drawing.Size(272, 22);
            toolStripMenuItemReloadAll.Text = "CAD#6124#Alle Geschosse NEU laden";
            toolStripSeparatorSort.Name = "toolStripSeparatorSort";
            toolStripSeparatorSort.Size = new System.Drawing.Size(269, 6);
            toolStripMenuItemDisplayMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[4] { toolStripMenuItemTreeView, toolStripMenuItemShowText, toolStripMenuItemChangeCol, toolStripMenuItemHideGrid });
            toolStripMenuItemDisplayMenu.Name = "toolStripMenuItemDisplayMenu";
            toolStripMenuItemDisplayMenu.Size = new System.Drawing.Size(272, 22);
            toolStripMenuItemDisplayMenu.Text = "CAD#2159#Einstellungen";
            toolStripMenuItemTreeView.Name = "toolStripMenuItemTreeView";
            toolStripMenuItemTreeView.Size = new System.Drawing.Size(278, 22);
            toolStripMenuItemTreeView.Text = "CAD#6291#Zur Baumansicht wechseln";
            toolStripMenuItemShowText.CheckOnClick = true;
            toolStripMenuItemShowText.Name = "toolStripMenuItemShowText";
            toolStripMenuItemShowText.Size = new System.Drawing.Size(278, 22);
            toolStripMenuItemShowText.Text = "CAD#10350#Namen anzeigen";
            toolStripMenuItemChangeCol.CheckOnClick = true;
            toolStripMenuItemChangeCol.Name = "toolStripMenuItemChangeCol";
            toolStripMenuItemChangeCol.Size = new System.Drawing.Size(278, 22);
            toolStripMenuItemChangeCol.Text = "CAD#10355#Gebäude oben/unten";
            toolStripMenuItemHideGrid.CheckOnClick = true;
            toolStripMenuItemHideGrid.Name = "toolStripMenuItemHideGrid";
            toolStripMenuItemHideGrid.Size = new System.Drawing.Size(278, 22);
            toolStripMenuItemHideGrid.Text = "CAD#10356#Linien ein/aus";
            controlContextMenuStripForItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[13] { toolStripMenuItemForItemsName, toolStripSeparator1, toolStripMenuItemForItemsVisible, toolStripMenuItemForItemsInvisible, toolStripMenuItemForItemsVisibleOnly, toolStripMenuItemForItemsVisibleBlding, toolStripMenuItemForItemsLock, toolStripMenuItemForItemsUnlock, toolStripSeparatorNew, toolStripMenuItemForItemsSave, toolStripMenuItemForItemsLoad, toolStripMenuItemForItemsReload, toolStripMenuItemForItemsUnload });
            controlContextMenuStripForItems.Name = "contextMenuStripTree";
            controlContextMenuStripForItems.Size = new System.Drawing.Size(263, 280);
            controlContextMenuStripForItems.Tag = "Add";
            toolStripMenuItemForItemsName.Name = "toolStripMenuItemForItemsName";
            toolStripMenuItemForItemsName.Size = new System.Drawing.Size(262, 22);
            toolStripMenuItemForItemsName.Text = "CAD#4762#Name < %s / %s >";
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(259, 6);
            toolStripMenuItemForItemsVisible.Name = "toolStripMenuItemForItemsVisible";
            toolStripMenuItemForItemsVisible.Size = new System.Drawing.Size(262, 22);
            toolStripMenuItemForItemsVisible.Text = "CAD#3390#Aufbauen";
            toolStripMenuItemForItemsInvisible.Name = "toolStripMenuItemForItemsInvisible";
            toolStripMenuItemForItemsInvisible.Size = new System.Drawing.Size(262, 22);
            toolStripMenuItemForItemsInvisible.Text = "CAD#5347#Ausblenden";
            toolStripMenuItemForItemsVisibleOnly.Name = "toolStripMenuItemForItemsVisibleOnly";
            toolStripMenuItemForItemsVisibleOnly.Size = new System.Drawing.Size(262, 22);
            toolStripMenuItemForItemsVisibleOnly.Text = "CAD#10329#Alleine Aufbauen";
            toolStripMenuItemForItemsVisibleBlding.Name = "toolStripMenuItemForItemsVisibleBlding";
            toolStripMenuItemForItemsVisibleBlding.Size = new System.Drawing.Size(262, 22);
            toolStripMenuItemForItemsVisibleBlding.Text = "CAD#10634#Baukörper alleine aufbauen";
            toolStripMenuItemForItemsLock.Name = "toolStripMenuItemForItemsLock";
            toolStripMenuItemForItemsLock.Size = new System.Drawing.Size(262, 22);
            toolStripMenuItemForItemsLock.Text = "CAD#6422#Sperren";
            toolStripMenuItemForItemsUnlock.Name = "toolStripMenuItemForItemsUnlock";
            toolStripMenuItemForItemsUnlock.Size = new System.Drawing.Size(262, 22);
            toolStripMenuItemForItemsUnlock.Text = "CAD#6421#Entsperren";
            toolStripSeparatorNew.Name = "toolStripSeparatorNew";
            toolStripSeparatorNew.Size = new System.Drawing.Size(259, 6);
            toolStripMenuItemForItemsSave.Name = "toolStripMenuItemForItemsSave";
            toolStripMenuItemForItemsSave.Size = new System.Drawing.Size(262, 22);
            toolStripMenuItemForItemsSave.Tag = "Add";
            toolStripMenuItemForItemsSave.Text = "CAD#2012#Speichern";
            toolStripMenuItemForItemsLoad.Name = "toolStripMenuItemForItemsLoad";
            toolStripMenuItemForItemsLoad.Size = new System.Drawing.Size(262, 22);
            toolStripMenuItemForItemsLoad.Tag = "Delete";
            toolStripMenuItemForItemsLoad.Text = "CAD#9450#Laden";
            toolStripMenuItemForItemsReload.Name = "toolStripMenuItemForItemsReload";
            toolStripMenuItemForItemsReload.Size = new System.Drawing.Size(262, 22);
            toolStripMenuItemForItemsReload.Text = "CAD#10024#Neu laden";
            toolStripMenuItemForItemsUnload.Name = "toolStripMenuItemForItemsUnload";
            toolStripMenuItemForItemsUnload.Size = new System.Drawing.Size(262, 22);
            toolStripMenuItemForItemsUnload.Text = "CAD#9449#Entladen";
            base.BackColor = System.Drawing.Color.White;
            base.Name = "UserControlMgrStoreyContextMenu";
            base.Size = new System.Drawing.Size(470, 315);
            controlContextMenuStrip.ResumeLayout(false);
            controlContextMenuStripForItems.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
