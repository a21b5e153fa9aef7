/*
 * Shows a PropertyDataSetTree in a tree view, lets the user narrow it by a name filter, and
 * returns the chosen data nodes in SelectedNodes. The caller passes the tree to
 * LoadData(PropertyDataSetTree), which stores it, sorts its root items and builds the view. Every
 * change of the filter text clears the view and rebuilds it from the stored Tree. OK or a
 * double-click copies the Tag of each selected tree node into SelectedNodes and closes the form;
 * Cancel empties the list and closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CutilDotNet.Translation;
using utilUIDotNet.Forms;
using static utilUIDotNet.utilUI;
using utilUIDotNet.Controls.Basic;

namespace cadUIDotNet.Property
{
	/// <summary>
	/// Formular um einen optionalen Datensatz auszuwählen
	/// </summary>
	public class FormSelectDataSet : FormDialog
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panelCommand;
		private utilUIDotNet.Controls.Basic.ControlTreeView controlTreeViewDataSet;
		private utilUIDotNet.Controls.ControlButton controlButtonCancel;
		private utilUIDotNet.Controls.ControlButton controlButtonOk;
        private System.Windows.Forms.Panel panelControls;
        private utilUIDotNet.Controls.Basic.ControlTextBox controlTextBoxFilter;
        private utilUIDotNet.Controls.ControlButton controlButtonFilter;

        /// <summary>
        /// Filled only by SelectNodes and emptied by Cancel and by every filter change, so callers
        /// read it after the form has closed.
        /// </summary>
        public System.Collections.Generic.List<PropertyDataSetNode> SelectedNodes { get; }

        private PropertyDataSetTree Tree { get; set; }

        /// <summary>
        /// Null or empty means no filtering, so every node is shown.
        /// </summary>
        private string FilterExpr { get; set; }

		#region konstruktionsfunktionen
		/// <summary>
		/// Konstruktor
		/// </summary>
		public FormSelectDataSet():base()
		{
			// Dieser Aufruf ist f?r den Windows Form-Designer erforderlich.
			InitializeComponent();
            controlButtonCancel.Font = Fonts.DefaultFont;
            controlButtonOk.Font = Fonts.DefaultFont;
            controlTreeViewDataSet.Font = Fonts.DefaultFont;
			// Overrides the designer's false, so multi-selection is the default;
			// DisableMultiSelect switches it off again for a single choice.
			controlTreeViewDataSet.MultiSelect = true;
            SelectedNodes = new System.Collections.Generic.List<PropertyDataSetNode>();
            FormState = ConfigState.BothMatchParent;
            controlTextBoxFilter.SearchField = true;
            controlButtonFilter.Image = ResourceImageList.GetBitmap("mgr_layer_filter_", Colors.TransparencyImage);
            TrtMsg.Translate(this);
		}
		#endregion

		#region funktionsaufrufe
        /// <summary>
        /// Mehrfachauwahl von Knoten im Tree deaktivieren
        /// </summary>
        public void DisableMultiSelect()
        {
            controlTreeViewDataSet.MultiSelect = false;
        }

        /// <summary>
        /// hierarchische Daten in den Tree laden
        /// </summary>
        /// <param name="parentCollection">übergeordnete Treeviewnodecollection</param>
        /// <param name="items">Datenobjektknotencollection</param>
        public void LoadData(TreeNodeCollection parentCollection, PropertyDataSetNodeCollection items)
        {
            if (parentCollection != null && items != null)
            {
                foreach (PropertyDataSetNode node in items)
                {
                    bool showItem = true;
                    // The filter is a case-insensitive substring test on Name, done by lowering
                    // both strings; e.g. "wall" matches "Outer Wall".
                    if (!string.IsNullOrEmpty(FilterExpr))
                    {
                        showItem = false;
                        if (node.Name.ToLower().Contains(FilterExpr.ToLower()))
                        {
                            showItem = true;
                        }
                    }
                    // A node that fails the filter is left out, but its children are still
                    // searched, and they are searched at the root of the tree view. With filter
                    // "door" and Building > Floor > Door, neither Building nor Floor matches, so
                    // Door is shown as a top-level node.
                    if (showItem)
                    {
                        // TreeNode-Objekt erzeugen
                        MultiSelTreeNode treeNode = new MultiSelTreeNode();
                        // Beschriftung übertragen
                        treeNode.Text = node.Name;
                        // Kopie des Datenknoten als Tag in den Tree übertragen
                        treeNode.Tag = node;
                        // Tip
                        treeNode.ToolTipText = node.Tip;
                        // Imageindex im Tree
                        treeNode.ImageIndex = 0;
                        // Schriftart für Knoten
                        treeNode.NodeFont = Fonts.DefaultFont;
                        // Knoten in den Tree einfügen
                        parentCollection.Add(treeNode);
                        // ggf expandieren
                        if (node.Expanded)
                            treeNode.Expand();
                        // Children of a shown node go under its tree node and pass through the
                        // same filter.
                        LoadData(treeNode.Nodes, node.Items);
                    }
                    else
                        LoadData(controlTreeViewDataSet.Nodes, node.Items);
                }
            }

        }

        /// <summary>
        /// hierarchische Daten in einen internen Datensatzbaum laden
        /// </summary>
        /// <param name="tree">Datensatzbaum</param>
        public void LoadData(PropertyDataSetTree tree)
        {
            Tree = tree;
            // Sorts the caller's root collection in place, by Name, case-insensitive and
            // culture-aware, through PropertyDataSetNode's IComparable; child collections keep
            // their order. tree must not be null, since its Items is read directly.
            tree.Items.Sort();
            LoadTreeData();
        }

        private void LoadTreeData()
        {
            // Clearing first keeps a rebuild after a filter change from adding nodes a second
            // time.
            controlTreeViewDataSet.Nodes.Clear();
            if (Tree != null)
                LoadData(controlTreeViewDataSet.Nodes, Tree.Items);
        }
		#endregion

		#region ereignisfunktionen

		/// <summary>
		/// Reaktion auf Resize des Panel mit den Steuerelementen zur Zentrierung
		/// </summary>
		private void panelCommand_Resize(object sender, System.EventArgs e)
		{
			if(controlButtonCancel!=null && controlButtonOk!=null)
			{
				// Splits the space left beside both buttons into three equal gaps, measured on the
				// form's width; e.g. width 347 and two 90-pixel buttons give (347-180)/3 = 55, so
				// OK starts at 55 and Cancel at 145+55 = 200.
				int buttondist=(this.Width-(controlButtonCancel.Width+controlButtonOk.Width))/3;
				controlButtonOk.Left=buttondist;
				controlButtonCancel.Left=controlButtonOk.Right+buttondist;
			}
		}

        /// <summary>
        /// Ausgewählte Knoten in den Datensatzpool übertragen
        /// </summary>
        private void SelectNodes()
        {
            SelectedNodes.Clear();
            // Each selected node is cast to MultiSelTreeNode, the type LoadData creates. Its Tag
            // holds a reference to the node object in Tree, so callers receive the tree's own
            // instances.
            foreach(MultiSelTreeNode node in controlTreeViewDataSet.SelectedNodes.ToArray(new MultiSelTreeNode().GetType()))
            {
                PropertyDataSetNode dataSetNode =(PropertyDataSetNode)node.Tag;
                SelectedNodes.Add(dataSetNode);
            }
            Close();
        }

        /// <summary>
        /// Taste OK
        /// </summary>
        private void controlButtonOk_Click(object sender, System.EventArgs e)
        {
            SelectNodes();
        }

        /// <summary>
        /// Treeview wurde mit Doppelklick selektiert
        /// </summary>
        private void controlTreeViewDataSet_DoubleClick(object sender, System.EventArgs e)
        {
            SelectNodes();
        }

        /// <summary>
        /// Taste CANCEL
        /// </summary>
        private void controlButtonCancel_Click(object sender, System.EventArgs e)
        {
            SelectedNodes.Clear();
            Close();
        }

        /// <summary>
        /// Text im Filter hat sichg geändert
        /// </summary>
        private void controlTextBoxFilter_TextChanged(object sender, EventArgs e)
        {
            // The previous result is dropped because the view is rebuilt with new tree nodes.
            SelectedNodes.Clear();
            FilterExpr = controlTextBoxFilter.Text;
            LoadTreeData();
        }

		#endregion

		#region interne funktionen

		/// <summary>
		/// Ressourcen bereinigen
		/// </summary>
		/// <param name="disposing">True wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode f?r die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor ge?ndert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelectDataSet));
            this.panelCommand = new System.Windows.Forms.Panel();
            this.controlButtonCancel = new utilUIDotNet.Controls.ControlButton();
            this.controlButtonOk = new utilUIDotNet.Controls.ControlButton();
            this.controlTreeViewDataSet = new utilUIDotNet.Controls.Basic.ControlTreeView(this.components);
            this.panelControls = new System.Windows.Forms.Panel();
            this.controlButtonFilter = new utilUIDotNet.Controls.ControlButton();
            this.controlTextBoxFilter = new utilUIDotNet.Controls.Basic.ControlTextBox();
            this.panelCommand.SuspendLayout();
            this.panelControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelCommand
            // 
            this.panelCommand.Controls.Add(this.controlButtonCancel);
            this.panelCommand.Controls.Add(this.controlButtonOk);
            this.panelCommand.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelCommand.Location = new System.Drawing.Point(0, 398);
            this.panelCommand.Name = "panelCommand";
            this.panelCommand.Size = new System.Drawing.Size(331, 36);
            this.panelCommand.TabIndex = 0;
            this.panelCommand.Resize += new System.EventHandler(this.panelCommand_Resize);
            // 
            // controlButtonCancel
            // 
            this.controlButtonCancel.ButtonStyle = utilUIDotNet.Controls.ButtonStyles.FlatStandard;
            this.controlButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.controlButtonCancel.Image = null;
            this.controlButtonCancel.Label = "CAD#333#Abbrechen";
            this.controlButtonCancel.Location = new System.Drawing.Point(180, 5);
            this.controlButtonCancel.Name = "controlButtonCancel";
            this.controlButtonCancel.Size = new System.Drawing.Size(90, 24);
            this.controlButtonCancel.TabIndex = 3;
            this.controlButtonCancel.Text = "CAD#333#Abbrechen";
            this.controlButtonCancel.TooltipText = "";
            this.controlButtonCancel.Click += new System.EventHandler(this.controlButtonCancel_Click);
            // 
            // controlButtonOk
            // 
            this.controlButtonOk.ButtonStyle = utilUIDotNet.Controls.ButtonStyles.FlatStandard;
            this.controlButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.controlButtonOk.Image = null;
            this.controlButtonOk.Label = "CAD#255#OK";
            this.controlButtonOk.Location = new System.Drawing.Point(51, 5);
            this.controlButtonOk.Name = "controlButtonOk";
            this.controlButtonOk.Size = new System.Drawing.Size(90, 24);
            this.controlButtonOk.TabIndex = 2;
            this.controlButtonOk.Text = "CAD#255#OK";
            this.controlButtonOk.TooltipText = "";
            this.controlButtonOk.Click += new System.EventHandler(this.controlButtonOk_Click);
            // 
            // controlTreeViewDataSet
            // 
            this.controlTreeViewDataSet.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.controlTreeViewDataSet.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.controlTreeViewDataSet.FirstSelectedNode = null;
            this.controlTreeViewDataSet.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.controlTreeViewDataSet.Indent = 19;
            this.controlTreeViewDataSet.Location = new System.Drawing.Point(0, 33);
            this.controlTreeViewDataSet.MultiSelect = false;
            this.controlTreeViewDataSet.Name = "controlTreeViewDataSet";
            this.controlTreeViewDataSet.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("controlTreeViewDataSet.SelectedNodes")));
            this.controlTreeViewDataSet.Size = new System.Drawing.Size(331, 361);
            this.controlTreeViewDataSet.TabIndex = 1;
            this.controlTreeViewDataSet.DoubleClick += new System.EventHandler(this.controlTreeViewDataSet_DoubleClick);
            this.controlTreeViewDataSet.ShowNodeToolTips = true;
            // 
            // panelControls
            // 
            this.panelControls.Controls.Add(this.controlButtonFilter);
            this.panelControls.Controls.Add(this.controlTextBoxFilter);
            this.panelControls.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControls.Location = new System.Drawing.Point(0, 0);
            this.panelControls.Name = "panelControls";
            this.panelControls.Size = new System.Drawing.Size(331, 36);
            this.panelControls.TabIndex = 2;
            // 
            // controlButtonFilter
            // 
            this.controlButtonFilter.BackColor = System.Drawing.Color.Transparent;
            this.controlButtonFilter.ButtonStyle = utilUIDotNet.Controls.ButtonStyles.NoneStandard;
            this.controlButtonFilter.Enabled = false;
            this.controlButtonFilter.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.controlButtonFilter.FlatAppearance.BorderSize = 0;
            this.controlButtonFilter.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.controlButtonFilter.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.controlButtonFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.controlButtonFilter.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.controlButtonFilter.Image = null;
            this.controlButtonFilter.Label = "";
            this.controlButtonFilter.Location = new System.Drawing.Point(222, 4);
            this.controlButtonFilter.Name = "controlButtonFilter";
            this.controlButtonFilter.Size = new System.Drawing.Size(26, 26);
            this.controlButtonFilter.TabIndex = 1;
            this.controlButtonFilter.TooltipText = "";
            this.controlButtonFilter.UseVisualStyleBackColor = false;
            // 
            // controlTextBoxFilter
            // 
            this.controlTextBoxFilter.EditableOnFocus = false;
            this.controlTextBoxFilter.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.controlTextBoxFilter.Location = new System.Drawing.Point(30, 7);
            this.controlTextBoxFilter.Name = "controlTextBoxFilter";
            this.controlTextBoxFilter.Size = new System.Drawing.Size(186, 23);
            this.controlTextBoxFilter.TabIndex = 0;
            this.controlTextBoxFilter.TooltipText = "";
            this.controlTextBoxFilter.TextChanged += new System.EventHandler(this.controlTextBoxFilter_TextChanged);
            // 
            // FormSelectDataSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(331, 434);
            this.Controls.Add(this.panelControls);
            this.Controls.Add(this.controlTreeViewDataSet);
            this.Controls.Add(this.panelCommand);
            this.MinimumSize = new System.Drawing.Size(347, 473);
            this.Name = "FormSelectDataSet";
            this.Text = "CAD#2173#Datensatz";			
            this.panelCommand.ResumeLayout(false);
            this.panelControls.ResumeLayout(false);
            this.panelControls.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

		#endregion
    }
}
