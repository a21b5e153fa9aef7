/*
 * Shows a layer tree above a filter tree in a horizontal split container, where the filter panel's
 * toolbar and a small picture box toggle collapsing of the lower panel. Collapse remembers the
 * current split as a fraction of the container height and pushes the splitter down to the lower
 * panel's minimum; toggling again restores that fraction through SetSplitterDistance.
 * SplitterMoved derives the collapsed state from the lower panel's real height, swaps icon and
 * tooltips, and saves the split while expanded. LoadUIConfig and SaveUIConfig keep the split as a
 * whole percentage under the form's Name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CutilDotNet.Translation;
using utilUIDotNet.Config;



namespace cadUIDotNet.Manager
{
  public class FormMgrLayer : FormMgrBase
  {
    #region Members
    /// <summary>
    /// Split as a fraction of the split container's client height, remembered so that expanding can
    /// return to it; SetSplitterDistance keeps it within 0 to 0.85.
    /// </summary>
    private double splitterDistanceUncollapsed;
    /// <summary>
    /// Set only in SplitterMoved from the lower panel's actual height, so Collapse reads the state
    /// left by the last splitter move rather than its own last call.
    /// </summary>
    private bool isCollapsed;
    private System.ComponentModel.IContainer components;
    private utilUIDotNet.Controls.ControlPanel controlPanelLayer;
    private UserControlElementTreeMgrLayer userControlElementTreeMgrLayer;
    private utilUIDotNet.UserControls.UserControlDataStorage userControlDataStorage;
    private System.Windows.Forms.SplitContainer splitContainerMgrLayer;
    private UserControlElementTreeMgrLayerFilter userControlElementTreeMgrLayerFilter;
    private utilUIDotNet.Controls.Basic.ControlToolStrip controlToolStripFilter;
    private utilUIDotNet.Controls.ControlPictureBox controlPictureBoxMinimize;
    #endregion Members


    public utilUIDotNet.UserControls.UserControlDataStorage UserControlDataStorage
    {
      get
      {
        return userControlDataStorage;
      }
    }


    #region Konstruktor --------------------------------------
    public FormMgrLayer()
    {
      InitializeComponent();

      this.AddElement(userControlElementTreeMgrLayer);
      this.AddElement(userControlElementTreeMgrLayerFilter);
      // The filter toolbar's button clicks reach the host through the form's callback.
      controlToolStripFilter.ToolStripCallback += (sender, args) => this.Callback((utilUIDotNet.UserControls.ElementCallbackArgs)args);
      userControlDataStorage.Visible = false;

      controlPictureBoxMinimize.BackColor = Color.Transparent;
      controlPictureBoxMinimize.TransparenceColor = Color.FromArgb(212, 208, 200);
      controlPictureBoxMinimize.ResourceImage = "navi_down_";
      controlPictureBoxMinimize.TooltipText = controlToolStripFilter.TooltipText = TrtMsg.Get(TrtMsg.Group.First, 10264, "Klicken Sie hier, um die Ansicht zu reduzieren.");

      // Starts expanded with no remembered fraction; a fraction of 0 is turned into 0.85 by
      // SetSplitterDistance if it is ever restored.
      isCollapsed = false;
      splitterDistanceUncollapsed = 0;
    }
    #endregion Konstruktor ------------------------------------

    #region Properties --------------------------------------

    #region public utilUIDotNet.UserControls.UserControlElementTree TreeLayer
    //--------------------------------------------------------------------------
    public utilUIDotNet.UserControls.UserControlElementTree TreeLayer
    //--------------------------------------------------------------------------
    {
      get
      {
        return userControlElementTreeMgrLayer;
      }
    }
    #endregion public utilUIDotNet.UserControls.UserControlElementTree TreeLayer

    #region public utilUIDotNet.UserControls.UserControlElementTree TreeFilter
    //--------------------------------------------------------------------------
    public utilUIDotNet.UserControls.UserControlElementTree TreeFilter
    //--------------------------------------------------------------------------
    {
      get
      {
        return userControlElementTreeMgrLayerFilter;
      }
    }
    #endregion

    #endregion Properties -----------------------------------

    #region Methoden--------------------------------------

    #region private void SetSplitterDistance(double value)
    //--------------------------------------------------------------------------
    private void SetSplitterDistance(double value)
    //--------------------------------------------------------------------------
    {
      // Any fraction outside (0, 0.85], such as the 0 from an empty config, falls back to 0.85,
      // leaving at least 15 percent of the height to the filter panel.
      if (value <= 0 || value > 0.85)
      {
        value = 0.85;
      }

      if (this.splitterDistanceUncollapsed != value)
      {
        this.splitterDistanceUncollapsed = value;
      }

      // The fraction is scaled by the current height and truncated: with height 368, 0.5 gives 184
      // and 0.85 gives 312 (from 312.8).
      splitContainerMgrLayer.SplitterDistance = (int)(splitContainerMgrLayer.ClientRectangle.Height * value);
    }
    #endregion

    #region private double GetSplitterDistance()
    //--------------------------------------------------------------------------
    private double GetSplitterDistance()
    //--------------------------------------------------------------------------
    {
      // Inverse of SetSplitterDistance: with SplitterDistance 187 and height 368 this returns
      // about 0.508.
      return (double)splitContainerMgrLayer.SplitterDistance / splitContainerMgrLayer.ClientRectangle.Height;
    }
    #endregion

    #region private void Collapse()
    //--------------------------------------------------------------------------
    private void Collapse()
    //--------------------------------------------------------------------------
    {
      // Expanding restores the remembered fraction; collapsing first records the current fraction
      // so it can come back later.
      if (this.isCollapsed)
      {
        this.SetSplitterDistance(this.splitterDistanceUncollapsed);
      }
      else
      {
        this.splitterDistanceUncollapsed = this.GetSplitterDistance();
        // Moves the splitter so the lower panel keeps only its minimum size, the toolbar height
        // set in FormMgrLayer_VisibleChanged; e.g. height 368 and minimum 25 give 343.
        splitContainerMgrLayer.SplitterDistance = splitContainerMgrLayer.ClientRectangle.Height - splitContainerMgrLayer.Panel2MinSize;
      }
    }
    #endregion

    #region private void controlPictureBoxMinimize_Click(object sender, EventArgs e)
    //--------------------------------------------------------------------------
    private void controlPictureBoxMinimize_Click(object sender, EventArgs e)
    //--------------------------------------------------------------------------
    {
      this.Collapse();
    }
    #endregion

    #region private void controlToolStripFilter_MouseUp(object sender, MouseEventArgs e)
    //--------------------------------------------------------------------------
    private void controlToolStripFilter_MouseUp(object sender, MouseEventArgs e)
    //--------------------------------------------------------------------------
    {
      // Only clicks on empty toolbar space toggle the collapse; clicks on a button are left to the
      // toolbar and its callback.
      if (controlToolStripFilter.GetItemAt(e.Location) == null)
      {
        this.Collapse();
      }
    }
    #endregion

    #region private void splitContainerMgrLayer_SplitterMoved(object sender, SplitterEventArgs e)
    //--------------------------------------------------------------------------
    private void splitContainerMgrLayer_SplitterMoved(object sender, SplitterEventArgs e)
    //--------------------------------------------------------------------------
    {
      // The lower panel counts as collapsed within a tolerance of the form's default top margin
      // above its minimum size, so small offsets from the splitter still read as collapsed.
      bool isCollapsed = splitContainerMgrLayer.Panel2.Height <= splitContainerMgrLayer.Panel2MinSize + DefaultMargin.Top;
      // Icon and tooltips change only when the state flips, not on every splitter move.
      if (this.isCollapsed != isCollapsed)
      {
        this.isCollapsed = isCollapsed;
        if (this.isCollapsed)
        {
          controlPictureBoxMinimize.ResourceImage = "navi_up_";
          controlPictureBoxMinimize.TooltipText = controlToolStripFilter.TooltipText = TrtMsg.Get(TrtMsg.Group.First, 10265, "Klicken Sie hier, um die Ansicht zu erweitern.");
        }
        else
        {
          controlPictureBoxMinimize.ResourceImage = "navi_down_";
          controlPictureBoxMinimize.TooltipText = controlToolStripFilter.TooltipText = TrtMsg.Get(TrtMsg.Group.First, 10264, "Klicken Sie hier, um die Ansicht zu reduzieren.");
        }
      }

      // Saving only while expanded keeps the collapsed position out of the config, so the next
      // load restores the last expanded split.
      if (Visible && !this.isCollapsed && !this.DesignMode)
      {
        SaveUIConfig();
      }
    }
    #endregion


    #region Toolstrip ------
    #region AddToolStripButton
    //--------------------------------------------------------------------------
    public void AddToolStripFilterButton(Int32 group, Int32 command, Image image, String text, String toolTip, Int32 toggleId, bool isChecked)
    //------------------------------------------------
    {
      // Group -1 is ignored; a command already present in the group is not added again.
      if (controlToolStripFilter != null && group > -1)
      {
        utilUIDotNet.Controls.Basic.ControlToolStrip.ControlToolStripItemGroup tsig = controlToolStripFilter.GetToolStripItemGroup(group);

        if (tsig.GetToolStripItem(command) == null)
        {
          // toggleId -1 means a plain button; any other value creates a toggle button that starts
          // with the given checked state.
          if (toggleId == -1)
          {
            tsig.AddToolStripItem(new utilUIDotNet.Controls.Basic.ControlToolStripButtonData(command, image, text, toolTip));
          }
          else
          {
            tsig.AddToolStripItem(new utilUIDotNet.Controls.Basic.ControlToolStripButtonToggleData(command, image, text, toolTip, toggleId, isChecked));
          }
        }
      }
    }
    #endregion AddToolStripButton

    #region SetToolStripItemEnabled
    //--------------------------------------------------------------------------
    public void SetToolStripFilterItemEnabled(Int32 group, Int32 command, bool enabled)
    //------------------------------------------------
    {
      if (controlToolStripFilter != null && group > -1)
      {
        controlToolStripFilter.GetToolStripItemGroup(group).SetEnabled(command, enabled);
      }
    }
    #endregion SetToolStripItemEnabled

    #region Anzeigen von Toolstripgroups
    //--------------------------------------------------------------------------
    public void ShowToolStripFilterGroup(Int32 group)
    //--------------------------------------------------------------------------
    {
      if (controlToolStripFilter != null)
      {
        controlToolStripFilter.ShowToolStrip(group);
      }
    }
    #endregion
    #endregion Toolstrip ------

    #region SaveUIConfig ------
    //--------------------------------------------------------------------------
    protected override void LoadUIConfig()
    //--------------------------------------------------------------------------
    {
      // Settings are keyed by the form's Name, so each named instance keeps its own split.
      using (UtConfig config = new UtConfig(Name))
      {
        int splitterDistance = 0;
        // splitterDistance starts at 0, so a value left at 0 turns into the 0.85 default in
        // SetSplitterDistance.
        config.GetInt("splitterDistance", ref splitterDistance);
        // Dividing by 100d keeps the percentage fractional: a stored 51 becomes 0.51.
        this.SetSplitterDistance(splitterDistance / 100d);
      }
      base.LoadUIConfig();
    }

    //--------------------------------------------------------------------------
    protected override void SaveUIConfig()
    //--------------------------------------------------------------------------
    {
      using (UtConfig config = new UtConfig(Name))
      {
        // Rounds to two decimals before scaling, and rounds again before the cast so floating
        // error such as 28.999… still stores 29; e.g. 187/368 ≈ 0.508 gives 0.51 and then 51.
        double percentage = Math.Round(this.GetSplitterDistance(), 2) * 100;
        config.ChgInt("splitterDistance", (int)Math.Round(percentage));
      }
      base.SaveUIConfig();
    }
    #endregion SaveUIConfig

    #region FormMgrLayer_VisibleChanged
    //--------------------------------------------------------------------------
    private void FormMgrLayer_VisibleChanged(object sender, EventArgs e)
    //--------------------------------------------------------------------------
    {
      if (this.Visible)
      {
        {
          // Makes the lower panel's minimum size equal to the toolbar height, so a collapsed panel
          // still shows the toolbar and its toggle.
          this.splitContainerMgrLayer.Panel2MinSize = this.controlToolStripFilter.Height;
          // Places the picture box at the toolbar's right end, inside the toolbar's right margin;
          // it is anchored top-right so it stays there when resized.
          this.controlPictureBoxMinimize.Left = this.controlToolStripFilter.ClientRectangle.Right - controlToolStripFilter.Margin.Right - this.controlPictureBoxMinimize.Width;
        }
      }
    }
    #endregion FormMgrLayer_VisibleChanged
    #endregion Methoden ------------------------------------

    /// <summary>
    /// Die verwendeten Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
    protected override void Dispose(bool disposing)
    {
      // components owns the filter toolbar, which is created with this.components in
      // InitializeComponent.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #region Vom Windows Form-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.controlPanelLayer = new utilUIDotNet.Controls.ControlPanel();
      this.splitContainerMgrLayer = new System.Windows.Forms.SplitContainer();
      this.userControlElementTreeMgrLayer = new UserControlElementTreeMgrLayer();
      this.controlPictureBoxMinimize = new utilUIDotNet.Controls.ControlPictureBox();
      this.userControlElementTreeMgrLayerFilter = new UserControlElementTreeMgrLayerFilter();
      this.controlToolStripFilter = new utilUIDotNet.Controls.Basic.ControlToolStrip(this.components);
      this.userControlDataStorage = new utilUIDotNet.UserControls.UserControlDataStorage();
      this.controlPanelLayer.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerMgrLayer)).BeginInit();
      this.splitContainerMgrLayer.Panel1.SuspendLayout();
      this.splitContainerMgrLayer.Panel2.SuspendLayout();
      this.splitContainerMgrLayer.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.controlPictureBoxMinimize)).BeginInit();
      this.SuspendLayout();
      // 
      // controlPanelLayer
      // 
      this.controlPanelLayer.BorderColor = System.Drawing.Color.Empty;
      this.controlPanelLayer.BorderStyle = utilUIDotNet.Controls.BorderStyle.none;
      this.controlPanelLayer.Controls.Add(this.splitContainerMgrLayer);
      this.controlPanelLayer.Controls.Add(this.userControlDataStorage);
      this.controlPanelLayer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.controlPanelLayer.Location = new System.Drawing.Point(0, 25);
      this.controlPanelLayer.Name = "controlPanelLayer";
      this.controlPanelLayer.Size = new System.Drawing.Size(335, 397);
      this.controlPanelLayer.TabIndex = 3;
      // 
      // splitContainerMgrLayer
      // 
      this.splitContainerMgrLayer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainerMgrLayer.Location = new System.Drawing.Point(0, 29);
      this.splitContainerMgrLayer.Name = "splitContainerMgrLayer";
      this.splitContainerMgrLayer.Orientation = System.Windows.Forms.Orientation.Horizontal;
      // 
      // splitContainerMgrLayer.Panel1
      // 
      this.splitContainerMgrLayer.Panel1.Controls.Add(this.userControlElementTreeMgrLayer);
      // 
      // splitContainerMgrLayer.Panel2
      // 
      this.splitContainerMgrLayer.Panel2.Controls.Add(this.controlPictureBoxMinimize);
      this.splitContainerMgrLayer.Panel2.Controls.Add(this.userControlElementTreeMgrLayerFilter);
      this.splitContainerMgrLayer.Panel2.Controls.Add(this.controlToolStripFilter);
      this.splitContainerMgrLayer.Size = new System.Drawing.Size(335, 368);
      this.splitContainerMgrLayer.SplitterDistance = 187;
      this.splitContainerMgrLayer.TabIndex = 6;
      this.splitContainerMgrLayer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainerMgrLayer_SplitterMoved);
      // 
      // userControlElementTreeMgrLayer
      // 
      this.userControlElementTreeMgrLayer.AllowDrop = true;
      this.userControlElementTreeMgrLayer.AutoHeight = false;
      this.userControlElementTreeMgrLayer.AutoScroll = true;
      this.userControlElementTreeMgrLayer.AutoScrollMinSize = new System.Drawing.Size(0, 5);
      this.userControlElementTreeMgrLayer.BackColor = System.Drawing.Color.White;
      this.userControlElementTreeMgrLayer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.userControlElementTreeMgrLayer.ContextMenuStripCount = 2;
      this.userControlElementTreeMgrLayer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.userControlElementTreeMgrLayer.EnabledTree = false;
      this.userControlElementTreeMgrLayer.ExtendStateClosedArrowImageIndex = 0;
      this.userControlElementTreeMgrLayer.ExtendStateOpenArrowImageIndex = 0;
      this.userControlElementTreeMgrLayer.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.userControlElementTreeMgrLayer.LevelShifting = 16;
      this.userControlElementTreeMgrLayer.Location = new System.Drawing.Point(0, 0);
      this.userControlElementTreeMgrLayer.MultiSelect = false;
      this.userControlElementTreeMgrLayer.Name = "userControlElementTreeMgrLayer";
      this.userControlElementTreeMgrLayer.Size = new System.Drawing.Size(335, 187);
      this.userControlElementTreeMgrLayer.TabIndex = 4;
      this.userControlElementTreeMgrLayer.UpdateStyle = false;
      this.userControlElementTreeMgrLayer.Updating = false;
      this.userControlElementTreeMgrLayer.Version = ((uint)(0u));
      // 
      // controlPictureBoxMinimize
      // 
      this.controlPictureBoxMinimize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.controlPictureBoxMinimize.BackColor = System.Drawing.Color.Transparent;
      this.controlPictureBoxMinimize.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.controlPictureBoxMinimize.Location = new System.Drawing.Point(313, 3);
      this.controlPictureBoxMinimize.Name = "controlPictureBoxMinimize";
      this.controlPictureBoxMinimize.ResourceImage = "";
      this.controlPictureBoxMinimize.Size = new System.Drawing.Size(19, 17);
      this.controlPictureBoxMinimize.TabIndex = 4;
      this.controlPictureBoxMinimize.TabStop = false;
      this.controlPictureBoxMinimize.TooltipText = "";
      this.controlPictureBoxMinimize.TransparenceColor = System.Drawing.Color.Empty;
      this.controlPictureBoxMinimize.Click += new System.EventHandler(this.controlPictureBoxMinimize_Click);
      // 
      // userControlElementTreeMgrLayerFilter
      // 
      this.userControlElementTreeMgrLayerFilter.AllowDrop = true;
      this.userControlElementTreeMgrLayerFilter.AutoHeight = false;
      this.userControlElementTreeMgrLayerFilter.AutoScroll = true;
      this.userControlElementTreeMgrLayerFilter.AutoScrollMinSize = new System.Drawing.Size(0, 5);
      this.userControlElementTreeMgrLayerFilter.BackColor = System.Drawing.Color.White;
      this.userControlElementTreeMgrLayerFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.userControlElementTreeMgrLayerFilter.ContextMenuStripCount = 2;
      this.userControlElementTreeMgrLayerFilter.Dock = System.Windows.Forms.DockStyle.Fill;
      this.userControlElementTreeMgrLayerFilter.EnabledTree = false;
      this.userControlElementTreeMgrLayerFilter.ExtendStateClosedArrowImageIndex = 0;
      this.userControlElementTreeMgrLayerFilter.ExtendStateOpenArrowImageIndex = 0;
      this.userControlElementTreeMgrLayerFilter.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.userControlElementTreeMgrLayerFilter.LevelShifting = 18;
      this.userControlElementTreeMgrLayerFilter.Location = new System.Drawing.Point(0, 25);
      this.userControlElementTreeMgrLayerFilter.MultiSelect = false;
      this.userControlElementTreeMgrLayerFilter.Name = "userControlElementTreeMgrLayerFilter";
      this.userControlElementTreeMgrLayerFilter.Size = new System.Drawing.Size(335, 152);
      this.userControlElementTreeMgrLayerFilter.TabIndex = 0;
      this.userControlElementTreeMgrLayerFilter.UpdateStyle = false;
      this.userControlElementTreeMgrLayerFilter.Updating = false;
      this.userControlElementTreeMgrLayerFilter.Version = ((uint)(0u));
      // 
      // controlToolStripFilter
      // 
      this.controlToolStripFilter.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.controlToolStripFilter.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.controlToolStripFilter.Location = new System.Drawing.Point(0, 0);
      this.controlToolStripFilter.Name = "controlToolStripFilter";
      this.controlToolStripFilter.Size = new System.Drawing.Size(335, 25);
      this.controlToolStripFilter.TabIndex = 1;
      this.controlToolStripFilter.Text = "controlToolStripFilter";
      this.controlToolStripFilter.TooltipText = null;
      this.controlToolStripFilter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.controlToolStripFilter_MouseUp);
      // 
      // userControlDataStorage
      // 
      this.userControlDataStorage.AllowDrop = true;
      this.userControlDataStorage.ConfirmDelete = true;
      this.userControlDataStorage.Dock = System.Windows.Forms.DockStyle.Top;
      this.userControlDataStorage.EmptyText = "< unbenannt >";
      this.userControlDataStorage.Font = new System.Drawing.Font("Segoe UI", 9F);
      this.userControlDataStorage.IsExportAvailable = true;
      this.userControlDataStorage.Location = new System.Drawing.Point(0, 0);
      this.userControlDataStorage.Name = "userControlDataStorage";
      this.userControlDataStorage.SelectedText = "";
      this.userControlDataStorage.Size = new System.Drawing.Size(335, 29);
      this.userControlDataStorage.TabIndex = 5;
      this.userControlDataStorage.Visible = false;
      // 
      // FormMgrLayer
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(335, 422);
      this.Controls.Add(this.controlPanelLayer);
      this.Name = "FormMgrLayer";
      this.Text = "FormMgrLayer";
      this.VisibleChanged += new System.EventHandler(this.FormMgrLayer_VisibleChanged);
      this.Controls.SetChildIndex(this.controlPanelLayer, 0);
      this.controlPanelLayer.ResumeLayout(false);
      this.splitContainerMgrLayer.Panel1.ResumeLayout(false);
      this.splitContainerMgrLayer.Panel2.ResumeLayout(false);
      this.splitContainerMgrLayer.Panel2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerMgrLayer)).EndInit();
      this.splitContainerMgrLayer.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.controlPictureBoxMinimize)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion Vom Windows Form-Designer generierter Code

  }
}
