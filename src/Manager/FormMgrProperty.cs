/*
 * Hosts a property tree with a data-storage bar, an optional filter bar and an optional OK/Cancel
 * panel in one manager form. Public members mostly forward to the tree: committing values, OK and
 * Cancel, and the splitter reset when the form becomes visible. The constructor hides the storage
 * bar, the filter and the button panel, so callers switch them on through the properties.
 * FilterExpr only reads or writes the filter while FilterVisible is true, so make the filter
 * visible before setting an expression.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using utilUIDotNet.Controls;
using utilUIDotNet.UserControls;

namespace cadUIDotNet.Manager;

public class FormMgrProperty : FormMgrBase
{
	private IContainer components;

	private UserControlElementTreeMgrProperty userControlElementTreeMgrProperty1;

	private ControlButton controlButtonOk;

	private ControlButton controlButtonCancel;

	private Panel panelButtons;

	/// <summary>
	/// Mirrors panelButtons.Visible; the constructor sets both, so the change check in ShowButtons
	/// starts in sync.
	/// </summary>
	private bool showButtons;

	private UserControlDataFilter userControlDataFilter1;

	private UserControlDataStorage userControlDataStorage1;

	private bool resetSplitterOnVisibleChange;

	private bool filterVisible;

	public UserControlElementTree Tree => userControlElementTreeMgrProperty1;

	public bool ShowButtons
	{
		get
		{
			return showButtons;
		}
		set
		{
			if (showButtons != value)
			{
				showButtons = value;
				panelButtons.Visible = value;
			}
		}
	}

	public UserControlDataStorage UserControlDataStorage => userControlDataStorage1;

	public UserControlDataFilter UserControlDataFilter => userControlDataFilter1;

	public bool FilterVisible
	{
		get
		{
			return filterVisible;
		}
		set
		{
			filterVisible = value;
			userControlDataFilter1.Visible = filterVisible;
		}
	}

	/// <summary>
	/// While the filter is hidden, the getter returns an empty string and the setter drops the
	/// value.
	/// </summary>
	public string FilterExpr
	{
		get
		{
			if (FilterVisible)
			{
				return userControlDataFilter1.FilterExpr;
			}
			return string.Empty;
		}
		set
		{
			if (FilterVisible)
			{
				userControlDataFilter1.FilterExpr = value;
			}
		}
	}

	public bool ResetSplitterOnVisibleChange
	{
		get
		{
			return resetSplitterOnVisibleChange;
		}
		set
		{
			resetSplitterOnVisibleChange = value;
		}
	}

	/// <summary>
	/// InitializeComponent must run first, because the lines after it use the controls it creates.
	/// LevelShifting is set to 0 here, replacing the 18 set in InitializeComponent.
	/// </summary>
	public FormMgrProperty()
	{
		SetStyle(ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, value: true);
		InitializeComponent();
		AddElement(userControlElementTreeMgrProperty1);
		userControlElementTreeMgrProperty1.LevelShifting = 0;
		showButtons = false;
		panelButtons.Visible = false;
		userControlDataStorage1.Visible = false;
		FilterVisible = false;
		resetSplitterOnVisibleChange = true;
	}

	/// <summary>
	/// Moves the splitter back to 0 only when the form is being shown and the flag is set, then
	/// always lets the base class handle the change.
	/// </summary>
	public override void ResetOnVisibleChanged(bool visible)
	{
		if (visible && resetSplitterOnVisibleChange && userControlElementTreeMgrProperty1.SplitterPosition != 0)
		{
			userControlElementTreeMgrProperty1.SplitterPosition = 0;
		}
		base.ResetOnVisibleChanged(visible);
	}

	public void CommitValues()
	{
		userControlElementTreeMgrProperty1.CommitValues();
	}

	private void ControlButtonCancel_Click(object sender, EventArgs e)
	{
		userControlElementTreeMgrProperty1.OnCancel();
	}

	/// <summary>
	/// The returned bool goes back to the OK button's click handler.
	/// </summary>
	private bool ControlButtonOk_OnButtonClick()
	{
		return userControlElementTreeMgrProperty1.OnOk();
	}

	/// <summary>
	/// Spaces the two buttons evenly across base.Width; for example (341 - (106 + 106)) / 3 = 43,
	/// so OK sits at 43 and Cancel at 43 + 106 + 43 = 192.
	/// </summary>
	private void PanelButtons_Resize(object sender, EventArgs e)
	{
		int gap = (base.Width - (controlButtonCancel.Width + controlButtonOk.Width)) / 3;
		controlButtonOk.Left = gap;
		controlButtonCancel.Left = controlButtonOk.Right + gap;
	}

	/// <summary>
	/// 0 acts as OK and 1 as Cancel, and any other value does nothing; the result of OnOk is
	/// ignored here.
	/// </summary>
	public void PressButtons(short button)
	{
		if (button == 0)
		{
			userControlElementTreeMgrProperty1.OnOk();
		}
		else if (button == 1)
		{
			userControlElementTreeMgrProperty1.OnCancel();
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Each SetChildIndex(…, 0) call pushes a control to the front, which leaves the tree at index
	/// 0 and the panel last; WinForms docks from the back, so the bottom panel and the two top bars
	/// are placed before the tree fills what is left.
	/// </summary>
	private void InitializeComponent()
	{
		userControlElementTreeMgrProperty1 = new cadUIDotNet.Manager.UserControlElementTreeMgrProperty();
		controlButtonOk = new utilUIDotNet.Controls.ControlButton();
		controlButtonCancel = new utilUIDotNet.Controls.ControlButton();
		panelButtons = new System.Windows.Forms.Panel();
		userControlDataFilter1 = new utilUIDotNet.UserControls.UserControlDataFilter();
		userControlDataStorage1 = new utilUIDotNet.UserControls.UserControlDataStorage();
		panelButtons.SuspendLayout();
		SuspendLayout();
		userControlElementTreeMgrProperty1.AllowDrop = true;
		userControlElementTreeMgrProperty1.AutoHeight = false;
		userControlElementTreeMgrProperty1.AutoScroll = true;
		userControlElementTreeMgrProperty1.AutoScrollMinSize = new System.Drawing.Size(0, 5);
		userControlElementTreeMgrProperty1.AutoSize = true;
		userControlElementTreeMgrProperty1.BackColor = System.Drawing.SystemColors.Control;
		userControlElementTreeMgrProperty1.ContextMenuStripCount = 2;
		userControlElementTreeMgrProperty1.Dock = System.Windows.Forms.DockStyle.Fill;
		userControlElementTreeMgrProperty1.EnabledTree = false;
		userControlElementTreeMgrProperty1.ExtendStateClosedArrowImageIndex = 0;
		userControlElementTreeMgrProperty1.ExtendStateOpenArrowImageIndex = 0;
		userControlElementTreeMgrProperty1.Font = new System.Drawing.Font("Segoe UI", 9f);
		userControlElementTreeMgrProperty1.FontSize = 9f;
		userControlElementTreeMgrProperty1.HorizontalScrollBarEnabled = false;
		userControlElementTreeMgrProperty1.LevelShifting = 18;
		userControlElementTreeMgrProperty1.Location = new System.Drawing.Point(0, 82);
		userControlElementTreeMgrProperty1.MultiSelect = false;
		userControlElementTreeMgrProperty1.Name = "userControlElementTreeMgrProperty1";
		userControlElementTreeMgrProperty1.Size = new System.Drawing.Size(341, 183);
		userControlElementTreeMgrProperty1.SplitterPosition = 0;
		userControlElementTreeMgrProperty1.TabIndex = 0;
		userControlElementTreeMgrProperty1.UpdateStyle = false;
		userControlElementTreeMgrProperty1.Updating = false;
		userControlElementTreeMgrProperty1.Version = 0u;
		controlButtonOk.ButtonStyle = utilUIDotNet.Controls.ButtonStyles.OK;
		controlButtonOk.Font = new System.Drawing.Font("Segoe UI", 9f);
		controlButtonOk.Image = null;
		controlButtonOk.Label = "CAD#255#OK";
		controlButtonOk.Location = new System.Drawing.Point(56, 7);
		controlButtonOk.Name = "controlButtonOk";
		controlButtonOk.Size = new System.Drawing.Size(106, 30);
		controlButtonOk.TabIndex = 0;
		controlButtonOk.Text = "CAD#255#OK";
		controlButtonOk.TooltipText = "";
		controlButtonOk.OnButtonClick += new utilUIDotNet.Controls.ControlButton.OnClickEventHandler(ControlButtonOk_OnButtonClick);
		controlButtonCancel.ButtonStyle = utilUIDotNet.Controls.ButtonStyles.OK;
		controlButtonCancel.Font = new System.Drawing.Font("Segoe UI", 9f);
		controlButtonCancel.Image = null;
		controlButtonCancel.Label = "CAD#333#Abbrechen";
		controlButtonCancel.Location = new System.Drawing.Point(178, 7);
		controlButtonCancel.Name = "controlButtonCancel";
		controlButtonCancel.Size = new System.Drawing.Size(106, 30);
		controlButtonCancel.TabIndex = 1;
		controlButtonCancel.Text = "CAD#333#Abbrechen";
		controlButtonCancel.TooltipText = "";
		controlButtonCancel.Click += new System.EventHandler(ControlButtonCancel_Click);
		panelButtons.Controls.Add(controlButtonCancel);
		panelButtons.Controls.Add(controlButtonOk);
		panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
		panelButtons.Location = new System.Drawing.Point(0, 265);
		panelButtons.Name = "panelButtons";
		panelButtons.Size = new System.Drawing.Size(341, 42);
		panelButtons.TabIndex = 1;
		panelButtons.Resize += new System.EventHandler(PanelButtons_Resize);
		userControlDataFilter1.AllowDrop = true;
		userControlDataFilter1.Dock = System.Windows.Forms.DockStyle.Top;
		userControlDataFilter1.FilterExpr = null;
		userControlDataFilter1.Font = new System.Drawing.Font("Segoe UI", 9f);
		userControlDataFilter1.Location = new System.Drawing.Point(0, 54);
		userControlDataFilter1.Name = "userControlDataFilter1";
		userControlDataFilter1.Size = new System.Drawing.Size(341, 28);
		userControlDataFilter1.TabIndex = 2;
		userControlDataFilter1.Visible = false;
		userControlDataStorage1.AllowDrop = true;
		userControlDataStorage1.ConfirmDelete = true;
		userControlDataStorage1.Dock = System.Windows.Forms.DockStyle.Top;
		userControlDataStorage1.EmptyText = "< unbenannt >";
		userControlDataStorage1.Font = new System.Drawing.Font("Segoe UI", 9f);
		userControlDataStorage1.Location = new System.Drawing.Point(0, 25);
		userControlDataStorage1.Name = "userControlDataStorage1";
		userControlDataStorage1.SelectedText = "";
		userControlDataStorage1.Size = new System.Drawing.Size(341, 29);
		userControlDataStorage1.TabIndex = 3;
		base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
		BackColor = System.Drawing.SystemColors.Control;
		base.ClientSize = new System.Drawing.Size(341, 307);
		base.Controls.Add(userControlElementTreeMgrProperty1);
		base.Controls.Add(userControlDataFilter1);
		base.Controls.Add(userControlDataStorage1);
		base.Controls.Add(panelButtons);
		base.Name = "FormMgrProperty";
		base.Controls.SetChildIndex(panelButtons, 0);
		base.Controls.SetChildIndex(userControlDataStorage1, 0);
		base.Controls.SetChildIndex(userControlDataFilter1, 0);
		base.Controls.SetChildIndex(userControlElementTreeMgrProperty1, 0);
		panelButtons.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}
}
