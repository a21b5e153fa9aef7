/*
 * Dialog with a two-column list of commands and their current keys. The caller empties it with
 * ClearListItems and fills it with AddListItem. Each row keeps its command in Tag. Selecting a row
 * while the dialog is visible raises ItemSelectionChanged with that command and checkAll true. OK
 * only closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CutilDotNet.Translation;
using utilUIDotNet.Controls;
using utilUIDotNet.Controls.Basic;
using utilUIDotNet.Forms;

namespace cadUIDotNet.Dialogs.Customize
{
    /// <summary>
    /// Lists each command once with its keys. Choosing a row hands the command to the accelerator
    /// page, which selects it.
    /// </summary>
    public class FormAcceleratorList : FormDialog
    {
        /// <summary>
        /// checkAll is always true when this dialog raises the event.
        /// </summary>
        public delegate void ItemSelectionChangedEventHandler(UserControlCustomizePageAccelerator.CommandItem command, bool checkAll);

        private IContainer components;
        private ControlListView controlListViewCommands;
        private Panel panelButtons;
        private ControlButton controlButtonOk;

        public event ItemSelectionChangedEventHandler ItemSelectionChanged;

        public FormAcceleratorList()
        {
            this.InitializeComponent();
            // Both column headers are translated, and each column is 220 pixels wide.
            this.controlListViewCommands.Columns.Add(TrtMsg.Get(0, 9969, "Befehl"), 220);
            this.controlListViewCommands.Columns.Add(TrtMsg.Get(0, 9972, "Aktuelle Tastaturbefehle"), 220);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void ClearListItems() => this.controlListViewCommands.Items.Clear();

        /// <summary>
        /// keys are the command's keys as shown, joined by ", ". The first item is selected
        /// without raising ItemSelectionChanged, because the list is filled before it is shown.
        /// </summary>
        public void AddListItem(UserControlCustomizePageAccelerator.CommandItem command, string keys, bool first)
        {
            ListViewItem item = new ListViewItem(command.Name);
            item.SubItems.Add(keys);
            // The selection handler reads the command back from Tag.
            item.Tag = command;
            item.ToolTipText = command.ToolTip;
            item.Selected = first;
            this.controlListViewCommands.Items.Add(item);
        }

        private void controlListViewCommands_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // The list also reports rows being deselected; IsSelected keeps only the newly
            // selected row. Rows whose Tag holds no command are skipped.
            if (this.Visible && e.IsSelected && e.Item.Tag is UserControlCustomizePageAccelerator.CommandItem command)
            {
                this.ItemSelectionChanged?.Invoke(command, true);
            }
        }

        /// <summary>
        /// No DialogResult is set; choices are passed on only through ItemSelectionChanged.
        /// </summary>
        private void controlButtonOk_Click(object sender, EventArgs e) => this.Close();

        private void InitializeComponent()
        {
            this.components = new Container();
            this.controlListViewCommands = new ControlListView(this.components);
            this.panelButtons = new Panel();
            this.controlButtonOk = new ControlButton();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlListViewCommands
            // 
            this.controlListViewCommands.Dock = DockStyle.Fill;
            this.controlListViewCommands.FullRowSelect = true;
            this.controlListViewCommands.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.controlListViewCommands.HideSelection = false;
            this.controlListViewCommands.MultiSelect = false;
            this.controlListViewCommands.Name = "controlListViewCommands";
            this.controlListViewCommands.ShowItemToolTips = true;
            this.controlListViewCommands.TabIndex = 0;
            this.controlListViewCommands.View = View.Details;
            this.controlListViewCommands.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.controlListViewCommands_ItemSelectionChanged);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.controlButtonOk);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(454, 35);
            this.panelButtons.TabIndex = 1;
            // 
            // controlButtonOk
            // 
            this.controlButtonOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.controlButtonOk.Label = "CAD#255#OK";
            this.controlButtonOk.Location = new Point(359, 5);
            this.controlButtonOk.Name = "controlButtonOk";
            this.controlButtonOk.Size = new Size(90, 24);
            this.controlButtonOk.TabIndex = 0;
            this.controlButtonOk.Click += new EventHandler(this.controlButtonOk_Click);
            // 
            // FormAcceleratorList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(454, 400);
            this.Controls.Add(this.controlListViewCommands);
            this.Controls.Add(this.panelButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAcceleratorList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CAD#9980#Befehle auflisten";
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
