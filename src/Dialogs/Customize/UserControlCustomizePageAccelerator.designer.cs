using System;
using System.ComponentModel;
using System.Windows.Forms;
using utilUIDotNet.Controls;
using utilUIDotNet.Controls.Basic;
using utilUIDotNet.UserControls;
using utilUIDotNet.Util;

namespace cadUIDotNet.Dialogs.Customize
{
	partial class UserControlCustomizePageAccelerator
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;



		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
            this.groupBoxHotkey = new System.Windows.Forms.GroupBox();
            this.controlListBoxHotkeys = new utilUIDotNet.Controls.Basic.ControlListBox(this.components);
            this.controlTextBoxAccel = new utilUIDotNet.Controls.Basic.ControlTextBox();
            this.controlTextBoxFunction = new utilUIDotNet.Controls.Basic.ControlTextBox();
            this.controlLabelActualHotkeys = new utilUIDotNet.Controls.ControlLabel();
            this.controlLabelActualUsed = new utilUIDotNet.Controls.ControlLabel();
            this.controlButtonAssign = new utilUIDotNet.Controls.ControlButton();
            this.controlButtonDelete = new utilUIDotNet.Controls.ControlButton();
            this.groupBoxCommands = new System.Windows.Forms.GroupBox();
            this.controlListViewCommand = new utilUIDotNet.Controls.Basic.ControlListView(components);
            this.groupBoxCategories = new System.Windows.Forms.GroupBox();
            this.controlTreeViewCategories = new utilUIDotNet.Controls.Basic.ControlTreeView(this.components);
            this.panelButtons = new System.Windows.Forms.Panel();
            this.controlButtonResetAll = new utilUIDotNet.Controls.ControlButton();
            this.controlButtonOk = new utilUIDotNet.Controls.ControlButton();
            this.controlButtonCancel = new utilUIDotNet.Controls.ControlButton();
            this.controlButtonList = new utilUIDotNet.Controls.ControlButton();
            this.controlButtonSave = new utilUIDotNet.Controls.ControlButton();
            this.controlButtonOpen = new utilUIDotNet.Controls.ControlButton();
            this.labelDescription = new utilUIDotNet.Controls.ControlLabel();
            this.groupBoxDescription = new System.Windows.Forms.GroupBox();
            this.groupBoxHotkey.SuspendLayout();
            this.groupBoxCommands.SuspendLayout();
            this.groupBoxCategories.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.groupBoxDescription.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxHotkey
            // 
            this.groupBoxHotkey.Controls.Add(this.controlListBoxHotkeys);
            this.groupBoxHotkey.Controls.Add(this.controlTextBoxAccel);
            this.groupBoxHotkey.Controls.Add(this.controlTextBoxFunction);
            this.groupBoxHotkey.Controls.Add(this.controlLabelActualHotkeys);
            this.groupBoxHotkey.Controls.Add(this.controlLabelActualUsed);
            this.groupBoxHotkey.Controls.Add(this.controlButtonAssign);
            this.groupBoxHotkey.Controls.Add(this.controlButtonDelete);
            this.groupBoxHotkey.Location = new System.Drawing.Point(377, 35);
            this.groupBoxHotkey.Name = "groupBoxHotkey";
            this.groupBoxHotkey.Size = new System.Drawing.Size(186, 220);
            this.groupBoxHotkey.TabIndex = 23;
            this.groupBoxHotkey.TabStop = false;
            this.groupBoxHotkey.Text = "New Hotkey";
            // 
            // controlListBoxHotkeys
            // 
            this.controlListBoxHotkeys.CausesValidation = false;
            this.controlListBoxHotkeys.FullRowSelect = true;
            this.controlListBoxHotkeys.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.controlListBoxHotkeys.HighlightItems = false;
            this.controlListBoxHotkeys.LabelWrap = false;
            this.controlListBoxHotkeys.Location = new System.Drawing.Point(6, 130);
            this.controlListBoxHotkeys.Name = "controlListBoxHotkeys";
            this.controlListBoxHotkeys.OwnerDraw = true;
            this.controlListBoxHotkeys.ScrollBarStyle = System.Windows.Forms.ScrollBars.Both;
            this.controlListBoxHotkeys.ShowItemToolTips = true;
            this.controlListBoxHotkeys.Size = new System.Drawing.Size(174, 58);
            this.controlListBoxHotkeys.TabIndex = 15;
            this.controlListBoxHotkeys.UseCompatibleStateImageBehavior = false;
            this.controlListBoxHotkeys.View = System.Windows.Forms.View.Details;
            this.controlListBoxHotkeys.SelectedIndexChanged += new System.EventHandler(this.controlListBoxHotkeys_SelectedIndexChanged);
            this.controlListBoxHotkeys.Enter += new System.EventHandler(this.controlListBoxHotkeys_Enter);
            // 
            // controlTextBoxAccel
            // 
            this.controlTextBoxAccel.AllowDrop = true;
            this.controlTextBoxAccel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.controlTextBoxAccel.EditableOnFocus = false;
            this.controlTextBoxAccel.Location = new System.Drawing.Point(6, 16);
            this.controlTextBoxAccel.Name = "controlTextBoxAccel";
            this.controlTextBoxAccel.Size = new System.Drawing.Size(174, 23);
            this.controlTextBoxAccel.TabIndex = 10;
            this.controlTextBoxAccel.TooltipText = "";
            this.controlTextBoxAccel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.controlTextBoxAccel_KeyDown);
            // 
            // controlTextBoxFunction
            // 
            this.controlTextBoxFunction.AllowDrop = true;
            this.controlTextBoxFunction.BackColor = System.Drawing.SystemColors.Control;
            this.controlTextBoxFunction.EditableOnFocus = false;
            this.controlTextBoxFunction.Location = new System.Drawing.Point(6, 86);
            this.controlTextBoxFunction.Name = "controlTextBoxFunction";
            this.controlTextBoxFunction.ReadOnly = true;
            this.controlTextBoxFunction.Size = new System.Drawing.Size(174, 23);
            this.controlTextBoxFunction.TabIndex = 13;
            this.controlTextBoxFunction.TabStop = false;
            this.controlTextBoxFunction.TooltipText = "";
            // 
            // controlLabelActualHotkeys
            // 
            this.controlLabelActualHotkeys.AllowDrop = true;
            this.controlLabelActualHotkeys.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right));
            this.controlLabelActualHotkeys.Location = new System.Drawing.Point(6, 114);
            this.controlLabelActualHotkeys.Name = "controlLabelActualHotkeys";
            this.controlLabelActualHotkeys.Size = new System.Drawing.Size(174, 15);
            this.controlLabelActualHotkeys.Style = utilUIDotNet.Controls.ControlLabelStyle.Normal;
            this.controlLabelActualHotkeys.TabIndex = 14;
            this.controlLabelActualHotkeys.Text = "Actual Hotkeys";
            this.controlLabelActualHotkeys.TooltipText = "";
            this.controlLabelActualHotkeys.WordWrap = false;
            // 
            // controlLabelActualUsed
            // 
            this.controlLabelActualUsed.AllowDrop = true;
            this.controlLabelActualUsed.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right));
            this.controlLabelActualUsed.Location = new System.Drawing.Point(6, 70);
            this.controlLabelActualUsed.Name = "controlLabelActualUsed";
            this.controlLabelActualUsed.Size = new System.Drawing.Size(174, 15);
            this.controlLabelActualUsed.Style = utilUIDotNet.Controls.ControlLabelStyle.Normal;
            this.controlLabelActualUsed.TabIndex = 12;
            this.controlLabelActualUsed.Text = "Actual used for";
            this.controlLabelActualUsed.TooltipText = "";
            this.controlLabelActualUsed.WordWrap = false;
            // 
            // controlButtonAssign
            // 
            this.controlButtonAssign.ButtonStyle = utilUIDotNet.Controls.ButtonStyles.Normal;
            this.controlButtonAssign.Image = null;
            this.controlButtonAssign.Label = "Assign";
            this.controlButtonAssign.Location = new System.Drawing.Point(6, 41);
            this.controlButtonAssign.Name = "controlButtonAssign";
            this.controlButtonAssign.Size = new System.Drawing.Size(174, 24);
            this.controlButtonAssign.TabIndex = 11;
            this.controlButtonAssign.Text = "Assign";
            this.controlButtonAssign.TooltipText = "";
            this.controlButtonAssign.Click += new System.EventHandler(this.controlButtonAssign_Click);
            // 
            // controlButtonDelete
            // 
            this.controlButtonDelete.ButtonStyle = utilUIDotNet.Controls.ButtonStyles.Normal;
            this.controlButtonDelete.Image = null;
            this.controlButtonDelete.Label = "Delete";
            this.controlButtonDelete.Location = new System.Drawing.Point(6, 190);
            this.controlButtonDelete.Name = "controlButtonDelete";
            this.controlButtonDelete.Size = new System.Drawing.Size(174, 24);
            this.controlButtonDelete.TabIndex = 16;
            this.controlButtonDelete.Text = "Delete";
            this.controlButtonDelete.TooltipText = "";
            this.controlButtonDelete.Click += new System.EventHandler(this.controlButtonDelete_Click);
            // 
            // groupBoxCommands
            // 
            this.groupBoxCommands.Controls.Add(this.controlListViewCommand);
            this.groupBoxCommands.Location = new System.Drawing.Point(191, 5);
            this.groupBoxCommands.Name = "groupBoxCommands";
            this.groupBoxCommands.Size = new System.Drawing.Size(180, 321);
            this.groupBoxCommands.TabIndex = 19;
            this.groupBoxCommands.TabStop = false;
            this.groupBoxCommands.Text = "Command";
            // 
            // controlListViewCommand
            // 
            this.controlListViewCommand.ColumnResizeStyle = System.Windows.Forms.ColumnHeaderAutoResizeStyle.None;
            this.controlListViewCommand.FilterEmptyElement = -1;
            this.controlListViewCommand.HighlightItems = false;
            this.controlListViewCommand.LabelWrap = false;
            this.controlListViewCommand.Location = new System.Drawing.Point(6, 19);
            this.controlListViewCommand.Margin = new System.Windows.Forms.Padding(2);
            this.controlListViewCommand.Name = "controlListViewCommand";
            this.controlListViewCommand.OwnerDraw = true;
            this.controlListViewCommand.ScaledImages = false;
            this.controlListViewCommand.SearchText = "";
            this.controlListViewCommand.Size = new System.Drawing.Size(168, 296);
            this.controlListViewCommand.TabIndex = 4;
            this.controlListViewCommand.UseCompatibleStateImageBehavior = false;
            this.controlListViewCommand.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.controlListViewCommand_ItemSelectionChanged);
            // 
            // groupBoxCategories
            // 
            this.groupBoxCategories.Controls.Add(this.controlTreeViewCategories);
            this.groupBoxCategories.Location = new System.Drawing.Point(5, 5);
            this.groupBoxCategories.Name = "groupBoxCategories";
            this.groupBoxCategories.Size = new System.Drawing.Size(180, 321);
            this.groupBoxCategories.TabIndex = 18;
            this.groupBoxCategories.TabStop = false;
            this.groupBoxCategories.Text = "Categories";
            // 
            // controlTreeViewCategories
            // 
            this.controlTreeViewCategories.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.controlTreeViewCategories.HideSelection = false;
            this.controlTreeViewCategories.Indent = 19;
            this.controlTreeViewCategories.Location = new System.Drawing.Point(6, 19);
            this.controlTreeViewCategories.Name = "controlTreeViewCategories";
            this.controlTreeViewCategories.Size = new System.Drawing.Size(168, 296);
            this.controlTreeViewCategories.TabIndex = 2;
            this.controlTreeViewCategories.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.controlTreeViewCategories_AfterSelect);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.controlButtonResetAll);
            this.panelButtons.Controls.Add(this.controlButtonOk);
            this.panelButtons.Controls.Add(this.controlButtonCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 332);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(573, 35);
            this.panelButtons.TabIndex = 29;
            // 
            // controlButtonResetAll
            // 
            this.controlButtonResetAll.ButtonStyle = utilUIDotNet.Controls.ButtonStyles.Normal;
            this.controlButtonResetAll.Image = null;
            this.controlButtonResetAll.Label = "CAD#9967#Alle Zurücksetzen...";
            this.controlButtonResetAll.Location = new System.Drawing.Point(5, 4);
            this.controlButtonResetAll.Name = "controlButtonResetAll";
            this.controlButtonResetAll.Size = new System.Drawing.Size(180, 24);
            this.controlButtonResetAll.TabIndex = 22;
            this.controlButtonResetAll.Text = "CAD#9967#Alle Zurücksetzen...";
            this.controlButtonResetAll.TooltipText = "";
            this.controlButtonResetAll.Click += new System.EventHandler(this.controlButtonResetAll_Click);
            // 
            // controlButtonOk
            // 
            this.controlButtonOk.ButtonStyle = utilUIDotNet.Controls.ButtonStyles.Normal;
            this.controlButtonOk.Image = null;
            this.controlButtonOk.Label = "CAD#255#OK";
            this.controlButtonOk.Location = new System.Drawing.Point(378, 4);
            this.controlButtonOk.Name = "controlButtonOk";
            this.controlButtonOk.Size = new System.Drawing.Size(90, 24);
            this.controlButtonOk.TabIndex = 20;
            this.controlButtonOk.Text = "CAD#255#OK";
            this.controlButtonOk.TooltipText = "";
            this.controlButtonOk.Click += new System.EventHandler(this.controlButtonOk_Click);
            // 
            // controlButtonCancel
            // 
            this.controlButtonCancel.ButtonStyle = utilUIDotNet.Controls.ButtonStyles.Normal;
            this.controlButtonCancel.Image = null;
            this.controlButtonCancel.Label = "CAD#333#Abbrechen";
            this.controlButtonCancel.Location = new System.Drawing.Point(474, 4);
            this.controlButtonCancel.Name = "controlButtonCancel";
            this.controlButtonCancel.Size = new System.Drawing.Size(90, 24);
            this.controlButtonCancel.TabIndex = 21;
            this.controlButtonCancel.Text = "CAD#333#Abbrechen";
            this.controlButtonCancel.TooltipText = "";
            this.controlButtonCancel.Click += new System.EventHandler(this.controlButtonCancel_Click);
            // 
            // controlButtonList
            // 
            this.controlButtonList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.controlButtonList.ButtonStyle = utilUIDotNet.Controls.ButtonStyles.Normal;
            this.controlButtonList.Image = null;
            this.controlButtonList.Label = "";
            this.controlButtonList.Location = new System.Drawing.Point(437, 5);
            this.controlButtonList.Name = "controlButtonList";
            this.controlButtonList.Size = new System.Drawing.Size(24, 24);
            this.controlButtonList.TabIndex = 22;
            this.controlButtonList.TooltipText = "";
            this.controlButtonList.Click += new System.EventHandler(this.controlButtonList_Click);
            // 
            // controlButtonSave
            // 
            this.controlButtonSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.controlButtonSave.ButtonStyle = utilUIDotNet.Controls.ButtonStyles.Normal;
            this.controlButtonSave.Image = null;
            this.controlButtonSave.Label = "";
            this.controlButtonSave.Location = new System.Drawing.Point(407, 5);
            this.controlButtonSave.Name = "controlButtonSave";
            this.controlButtonSave.Size = new System.Drawing.Size(24, 24);
            this.controlButtonSave.TabIndex = 21;
            this.controlButtonSave.TooltipText = "";
            this.controlButtonSave.Click += new System.EventHandler(this.controlButtonSave_Click);
            // 
            // controlButtonOpen
            // 
            this.controlButtonOpen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.controlButtonOpen.ButtonStyle = utilUIDotNet.Controls.ButtonStyles.Normal;
            this.controlButtonOpen.Image = null;
            this.controlButtonOpen.Label = "";
            this.controlButtonOpen.Location = new System.Drawing.Point(377, 5);
            this.controlButtonOpen.Name = "controlButtonOpen";
            this.controlButtonOpen.Size = new System.Drawing.Size(24, 24);
            this.controlButtonOpen.TabIndex = 20;
            this.controlButtonOpen.TooltipText = "";
            this.controlButtonOpen.Click += new System.EventHandler(this.controlButtonOpen_Click);
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(6, 19);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(174, 40);
            this.labelDescription.Style = utilUIDotNet.Controls.ControlLabelStyle.Normal;
            this.labelDescription.TabIndex = 18;
            this.labelDescription.Text = "label1";
            this.labelDescription.TooltipText = "";
            this.labelDescription.WordWrap = true;
            // 
            // groupBoxDescription
            // 
            this.groupBoxDescription.Controls.Add(this.labelDescription);
            this.groupBoxDescription.Location = new System.Drawing.Point(377, 261);
            this.groupBoxDescription.Name = "groupBoxDescription";
            this.groupBoxDescription.Size = new System.Drawing.Size(186, 65);
            this.groupBoxDescription.TabIndex = 24;
            this.groupBoxDescription.TabStop = false;
            this.groupBoxDescription.Text = "Description";
            // 
            // UserControlCustomizePageAccelerator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxDescription);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.controlButtonList);
            this.Controls.Add(this.controlButtonSave);
            this.Controls.Add(this.controlButtonOpen);
            this.Controls.Add(this.groupBoxHotkey);
            this.Controls.Add(this.groupBoxCommands);
            this.Controls.Add(this.groupBoxCategories);
            this.Name = "UserControlCustomizePageAccelerator";
            this.Size = new System.Drawing.Size(573, 367);
            this.VisibleChanged += new System.EventHandler(this.UserControlCustomizePageAccelerator_VisibleChanged);
            this.groupBoxHotkey.ResumeLayout(false);
            this.groupBoxHotkey.PerformLayout();
            this.groupBoxCommands.ResumeLayout(false);
            this.groupBoxCategories.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.groupBoxDescription.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		private GroupBox groupBoxHotkey;
		private ControlListBox controlListBoxHotkeys;
		private ControlTextBox controlTextBoxAccel;
		private ControlTextBox controlTextBoxFunction;
		private ControlLabel controlLabelActualHotkeys;
		private ControlLabel controlLabelActualUsed;
		private ControlButton controlButtonAssign;
		private ControlButton controlButtonDelete;
		
		private GroupBox groupBoxCommands;
		private ControlListView controlListViewCommand;
		
		private GroupBox groupBoxCategories;
		private ControlTreeView controlTreeViewCategories;
		
		private ControlButton controlButtonResetAll;
		private ControlButton controlButtonOk;
		private ControlButton controlButtonCancel;
		private Panel panelButtons;
		private ControlButton controlButtonList;
		private ControlButton controlButtonSave;
		private ControlButton controlButtonOpen;
		private ControlLabel labelDescription;
		private GroupBox groupBoxDescription;
	}
}
