/*
 * Row control for the storey table that paints the selection and hover highlight only up to the
 * first vertical splitter. It reads its data through an ItemData cast to the storey table data
 * type. The type-specific update hook and item activation have empty bodies.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using utilUIDotNet.UserControls;

namespace cadUIDotNet.Manager;

[ToolboxItem(false)]
public class UserControlElementTableMgrStoreyItem : UserControlElementTableItem
{
	private IContainer components;

	/// <summary>
	/// Casts the base ItemData, so data of any other type throws InvalidCastException.
	/// </summary>
	public UserControlElementTableMgrStoreyItemData ItemData => (UserControlElementTableMgrStoreyItemData)base.ItemData;

	public UserControlElementTableMgrStoreyItem()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Empty, so it changes nothing for storey data even though the override below calls it.
	/// </summary>
	private void UpdateControl(UserControlElementTableMgrStoreyItemData itemData, bool sizeChanged)
	{
	}

	/// <summary>
	/// The base update always runs first; the storey hook only runs for storey table data.
	/// </summary>
	protected override void UpdateControl(UpdateControlArgs args)
	{
		base.UpdateControl(args);
		if (args.ItemData != null && args.ItemData is UserControlElementTableMgrStoreyItemData)
		{
			UpdateControl((UserControlElementTableMgrStoreyItemData)args.ItemData, args.SizeChanged);
		}
	}

	/// <summary>
	/// With a 312 by 118 client area and no splitter, the rectangle is 311 by 116; if the first
	/// splitter's Left is 200, the width becomes 199. The gradient uses value 75 here and 40 for
	/// the hover highlight.
	/// </summary>
	protected override void OnPaintSelection(Graphics graphics)
	{
		int width = base.ClientRectangle.Width - 1;
		if (ItemData.VSplitterCount > 0)
		{
			width = ItemData.GetVSplitterItem(0).Left - 1;
		}
		Rectangle rectangle = new Rectangle(base.ClientRectangle.Left, base.ClientRectangle.Top, width, base.ClientRectangle.Height - 2);
		base.DrawGradientBrush(graphics, rectangle, SystemColors.Highlight, 75);
	}

	protected override void OnPaintHighlight(Graphics graphics)
	{
		int width = base.ClientRectangle.Width - 1;
		if (ItemData.VSplitterCount > 0)
		{
			width = ItemData.GetVSplitterItem(0).Left - 1;
		}
		Rectangle rectangle = new Rectangle(base.ClientRectangle.Left, base.ClientRectangle.Top, width, base.ClientRectangle.Height - 2);
		base.DrawGradientBrush(graphics, rectangle, SystemColors.Highlight, 40);
	}

	public override bool ExecuteToolStripDropDownItem(ToolStripDropDownItem toolStripDropDownItem)
	{
		return base.ExecuteToolStripDropDownItem(toolStripDropDownItem);
	}

	/// <summary>
	/// Overrides the activation step with an empty body, so the base activation code does not run
	/// for these rows.
	/// </summary>
	protected override void ProtectedActivateItem()
	{
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		SuspendLayout();
		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 14f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.BackColor = SystemColors.Control;
		Name = "UserControlElementTableMgrStoreyItem";
		base.Size = new System.Drawing.Size(312, 118);
		ResumeLayout(false);
	}
}
