using System.Drawing;

using cadUIDotNet.Property;
using utilUIDotNet.UserControls;

namespace cadUIDotNet.Manager;

/// <summary>
/// A row of the property tree: its name (text item 0) and, right of the tree's SplitterPosition, the
/// control of its property data. A row without property data groups the rows below it.
/// </summary>
public class UserControlElementTreeMgrPropertyItemData : UserControlElementTreeItemData
{
	private UserControlPropertyBaseData propertyItemData;

	/// <summary>
	/// A linked row keeps its expanded state and its open edit when its name is clicked.
	/// </summary>
	public bool Linked { get; set; }

	/// <summary>
	/// The property shown in the row; the row takes its height.
	/// </summary>
	public UserControlPropertyBaseData PropertyItemData
	{
		get
		{
			return propertyItemData;
		}
		set
		{
			propertyItemData = value;
			if (value != null)
			{
				value.Parent = this;
				Size = new Size(Size.Width, value.DefaultHeight());
			}
			Update();
		}
	}

	public UserControlElementTreeMgrPropertyItemData()
	{
		TextCount = 1;
	}

	/// <summary>
	/// Ends what the row's property control is doing (save: keep what was entered).
	/// </summary>
	public override void RestoreItem(bool save)
	{
		if (propertyItemData != null)
		{
			propertyItemData.RestoreItem(save);
		}
	}

	/// <summary>
	/// The last row below this one that has property data and this row as its property parent, or
	/// null.
	/// </summary>
	public UserControlElementTreeItemData GetLastPropertyChild()
	{
		for (int i = Items.Count - 1; i >= 0; i--)
		{
			if (Items[i] is UserControlElementTreeMgrPropertyItemData child)
			{
				if (child.PropertyItemData != null)
				{
					return child;
				}
				UserControlElementTreeItemData last = child.GetLastPropertyChild();
				if (last != null)
				{
					return last;
				}
			}
		}
		return null;
	}

	protected override string GetControlType()
	{
		return typeof(UserControlElementTreeMgrPropertyItem).Name;
	}

	protected override UserControlElementItem GenerateControl()
	{
		return new UserControlElementTreeMgrPropertyItem();
	}
}
