using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CutilDotNet.Translation;
using utilUIDotNet.Controls.Basic;

namespace cadUIDotNet.Manager.Assembly
{
    /// <summary>
    /// The list of the external references dialog. Each item carries its
    /// ControlAssemblyListViewItemData in Tag. Its context menu offers "change path" (Tag
    /// "ChangePath") through ToolStripItemClicked; UpdateAction tells that the selection changed.
    /// The action icons are in the shared image list at the ImgIndex... indices.
    /// </summary>
    public class ControlAssemblyListView : ControlListView
    {
        private readonly List<ListViewItem> allItems = new List<ListViewItem>();
        private readonly List<int> hiddenStates = new List<int>();
        private ContextMenuStrip contextMenuStripItem;

        public event ToolStripItemClickedEventHandler ToolStripItemClicked;
        public event EventHandler UpdateAction;

        public int ImgIndexNothing { get; private set; }
        public int ImgIndexReload { get; private set; }
        public int ImgIndexReintegrate { get; private set; }
        public int ImgIndexPathChange { get; private set; }

        public ControlAssemblyListView(IContainer container)
            : base(container)
        {
            ImgIndexNothing = ImageList.AddResource("extassembly_nothing_", utilUIDotNet.utilUI.Colors.TransparencyImage);
            ImgIndexReload = ImageList.AddResource("extassembly_reload_", utilUIDotNet.utilUI.Colors.TransparencyImage);
            ImgIndexReintegrate = ImageList.AddResource("extassembly_reintegrate_", utilUIDotNet.utilUI.Colors.TransparencyImage);
            ImgIndexPathChange = ImageList.AddResource("extassembly_pathchange_", utilUIDotNet.utilUI.Colors.TransparencyImage);

            ToolStripMenuItem itemChangePath = new ToolStripMenuItem(TrtMsg.Get(TrtMsg.Group.EXP_HOST, 10052, "Pfad ändern"), ImageList[ImgIndexPathChange]);
            itemChangePath.Tag = "ChangePath";
            // The click is handed on once the menu has closed, so a chooser it opens is not under the menu.
            itemChangePath.Click += (sender, e) => ToolStripItemClicked?.Invoke(this, new ToolStripItemClickedEventArgs(itemChangePath));

            contextMenuStripItem = new ContextMenuStrip();
            contextMenuStripItem.Items.Add(itemChangePath);
            // The menu is about the selected rows, so it does not open without one.
            contextMenuStripItem.Opening += (sender, e) => e.Cancel = SelectedItems.Count == 0;
            ContextMenuStrip = contextMenuStripItem;

            SelectedIndexChanged += (sender, e) => UpdateAction?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows or hides the rows of that state; the rows keep their order.
        /// </summary>
        public void SetShowState(int state, bool show)
        {
            foreach (ListViewItem item in Items)
            {
                if (!allItems.Contains(item))
                    allItems.Add(item);
            }

            hiddenStates.Remove(state);
            if (!show)
                hiddenStates.Add(state);

            BeginUpdate();
            Items.Clear();
            foreach (ListViewItem item in allItems)
            {
                if (!(item.Tag is ControlAssemblyListViewItemData) || !hiddenStates.Contains(((ControlAssemblyListViewItemData)item.Tag).State))
                    Items.Add(item);
            }
            EndUpdate();
        }

        /// <summary>
        /// Removes all rows, the hidden ones too.
        /// </summary>
        public void ClearItems()
        {
            allItems.Clear();
            Items.Clear();
        }

        public void SetItemToolTipText(ListViewItem item)
        {
            if (item.Tag is ControlAssemblyListViewItemData)
                item.ToolTipText = ((ControlAssemblyListViewItemData)item.Tag).Name;
        }
    }
}
