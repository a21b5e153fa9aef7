using System.ComponentModel;

using CutilDotNet.Util;
using utilUIDotNet.UserControls;

namespace cadUIDotNet.Manager;

/// <summary>
/// The property tree: each row shows its name left of SplitterPosition and its property control right
/// of it. OK and Cancel of the panel reach the host through the tree's callback.
/// </summary>
[ToolboxItem(true)]
public class UserControlElementTreeMgrProperty : UserControlElementTree
{
	/// <summary>
	/// Tells the host which button of the panel was pressed: 0 is OK, 1 is Cancel.
	/// </summary>
	public class ButtonPressedEventArgs : ElementCallbackArgs
	{
		public short Button { get; }

		public ButtonPressedEventArgs(UserControlElement element, short button)
			: base(element)
		{
			Button = button;
			AddParam(new DotNetCallbackArgsParamInt32("Button", button));
		}
	}

	private int splitterPosition;

	/// <summary>
	/// The x where the value column of the rows starts; 0 puts it in the middle of the tree.
	/// </summary>
	public int SplitterPosition
	{
		get
		{
			return splitterPosition;
		}
		set
		{
			splitterPosition = value;
			// Lays the rows out again (unless the host is filling the tree) so each moves its value.
			if (!Updating)
			{
				Updating = false;
			}
		}
	}

	internal int ValuePosX => splitterPosition > 0 ? splitterPosition : ClientSize.Width / 2;

	/// <summary>
	/// Ends every open edit, so the values reach their data.
	/// </summary>
	public void CommitValues()
	{
		CommitValues(Items);
	}

	private static void CommitValues(UserControlElementTreeItemDataCollection items)
	{
		foreach (UserControlElementTreeItemData item in items)
		{
			if (item is UserControlElementTreeMgrPropertyItemData propertyItem && propertyItem.PropertyItemData != null)
			{
				propertyItem.PropertyItemData.DeactivateItem();
			}
			CommitValues(item.Items);
		}
	}

	/// <summary>
	/// Commits the open edit and tells the host that OK was pressed; true when the host handled it.
	/// </summary>
	public bool OnOk()
	{
		CommitValues();
		return Callback(new ButtonPressedEventArgs(this, 0));
	}

	/// <summary>
	/// Tells the host that Cancel was pressed; true when the host handled it.
	/// </summary>
	public bool OnCancel()
	{
		return Callback(new ButtonPressedEventArgs(this, 1));
	}

	/// <summary>
	/// The sub-properties of a property row are indented, so the lines joining them to it show.
	/// </summary>
	protected override int GetItemPosX(UserControlElementTreeItemData itemData, int posX)
	{
		for (UserControlElementTreeItemData parent = itemData.ParentCollection?.ParentItem; parent != null; parent = parent.ParentCollection?.ParentItem)
		{
			if (parent is UserControlElementTreeMgrPropertyItemData propertyParent && propertyParent.PropertyItemData != null)
			{
				posX += utilUIDotNet.utilUI.DpiScale.ScaledValue(16);
			}
		}
		return base.GetItemPosX(itemData, posX);
	}
}
