/*
 * Tree node control for the storey manager. Its type-specific update hook and item activation have
 * empty bodies, and everything else comes from the default manager tree item.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using utilUIDotNet.UserControls;

namespace cadUIDotNet.Manager;

[ToolboxItem(false)]
public class UserControlElementTreeMgrStoreyItem : UserControlElementTreeMgrDefaultItem
{
	private IContainer components;

	/// <summary>
	/// Casts the base ItemData, so data of any other type throws InvalidCastException.
	/// </summary>
	public UserControlElementTreeMgrStoreyItemData ItemData => (UserControlElementTreeMgrStoreyItemData)base.ItemData;

	public UserControlElementTreeMgrStoreyItem()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Empty, so storey data only goes through the base update.
	/// </summary>
	private void UpdateControl(UserControlElementTreeMgrStoreyItemData itemData, bool sizeChanged)
	{
	}

	/// <summary>
	/// The base update always runs first; this hook is then called only for storey tree data.
	/// </summary>
	protected override void UpdateControl(UpdateControlArgs args)
	{
		base.UpdateControl(args);
		if (args.ItemData != null && args.ItemData is UserControlElementTreeMgrStoreyItemData)
		{
			UpdateControl((UserControlElementTreeMgrStoreyItemData)args.ItemData, args.SizeChanged);
		}
	}

	public override bool ExecuteToolStripDropDownItem(ToolStripDropDownItem toolStripDropDownItem)
	{
		return base.ExecuteToolStripDropDownItem(toolStripDropDownItem);
	}

	/// <summary>
	/// Overrides activation with an empty body, so the base activation code does not run for these
	/// nodes.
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
		Name = "UserControlElementTreeMgrStoreyItem";
		base.Size = new System.Drawing.Size(312, 118);
		ResumeLayout(false);
	}
}
