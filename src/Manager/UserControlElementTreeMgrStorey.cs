/*
 * Tree control for the storey manager, based on the default manager tree. It gives access to the
 * element and element-item context menus and sets level shifting once, in the constructor.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using utilUIDotNet.UserControls;

namespace cadUIDotNet.Manager;

[ToolboxItem(true)]
public class UserControlElementTreeMgrStorey : UserControlElementTreeMgrDefault
{
	private IContainer components;

	public ContextMenuStrip ElementContextMenu
	{
		get
		{
			return ContextMenuStripElement;
		}
		set
		{
			ContextMenuStripElement = value;
		}
	}

	public ContextMenuStrip ElementItemContextMenu
	{
		get
		{
			return ContextMenuStripElementItem;
		}
		set
		{
			ContextMenuStripElementItem = value;
		}
	}

	public UserControlElementTreeMgrStorey()
	{
		InitializeComponent();
		// Called after InitializeComponent so the designer settings do not replace this
		// level-shifting setup.
		DefineLevelShifting(1, 0);
	}

	/// <summary>
	/// Only forwards to the base implementation; a storey-specific override would go here.
	/// </summary>
	public override bool ExecuteToolStripDropDownItem(ToolStripDropDownItem toolStripDropDownItem)
	{
		return base.ExecuteToolStripDropDownItem(toolStripDropDownItem);
	}

	protected override int GetItemPosX(UserControlElementTreeItemData itemData, int posX)
	{
		return base.GetItemPosX(itemData, posX);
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
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 14f);
		Name = "UserControlElementTreeMgrStorey";
		ResumeLayout(false);
	}
}
