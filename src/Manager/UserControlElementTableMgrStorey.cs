/*
 * Table control for the storey manager that adds two context menus and an item-name flag to the
 * shared element table. Menu commands only run when the parent FormMgrStorey is in table display
 * style. When ShowItemNames changes, the parent form is asked to save its UI settings.
 */
using System.ComponentModel;
using System.Windows.Forms;

using utilUIDotNet.UserControls;

namespace cadUIDotNet.Manager;

[ToolboxItem(true)]
public class UserControlElementTableMgrStorey : UserControlElementTable
{
	private IContainer components;

	private bool showItemNames;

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

	public bool ShowItemNames
	{
		get
		{
			return showItemNames;
		}
		set
		{
			if (value != showItemNames)
			{
				showItemNames = value;
				// Saves only on a real change, and only when the table sits on a FormMgrStorey.
				if (ParentForm is FormMgrStorey formMgrStorey)
				{
					formMgrStorey.TriggerSaveUIConfig();
				}
			}
		}
	}

	public UserControlElementTableMgrStorey()
	{
		InitializeComponent();
		base.ContextMenuStripCount = 2;
		showItemNames = false;
	}

	/// <summary>
	/// Returns false without running the command when there is no parent form, when the parent is
	/// another form type, or when the form is not in Table style.
	/// </summary>
	public override bool ExecuteToolStripDropDownItem(ToolStripDropDownItem toolStripDropDownItem)
	{
		if (base.ParentForm != null && base.ParentForm is FormMgrStorey && ((FormMgrStorey)base.ParentForm).DisplayStyle == FormMgrStorey.DisplayStyleType.Table)
		{
			return base.ExecuteToolStripDropDownItem(toolStripDropDownItem);
		}
		return false;
	}

	/// <summary>
	/// Opens the menu at the current screen cursor position; e is not used, and nothing happens
	/// without a menu or a row.
	/// </summary>
	public void ShowContextMenuForRow(UserControlElementTableItem sourceItem, MouseEventArgs e)
	{
		if (ElementContextMenu != null && sourceItem != null)
		{
			sourceItem.ShowContextMenu(MousePosition, ElementContextMenu);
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

	private void InitializeComponent()
	{
		SuspendLayout();
		Name = "UserControlElementTableMgrStorey";
		ResumeLayout(false);
	}
}
