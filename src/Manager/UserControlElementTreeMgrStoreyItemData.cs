/*
 * Data model for one storey tree node, with one text slot and four image slots. Slot 1 holds the
 * storey type and its overlay, slot 2 the visibility image and slot 3 the lock image; this class
 * never touches slot 0. Each accessor checks the slot count first, so getters return a fallback
 * value and setters do nothing when the slot is missing.
 */
using System.Drawing;

using utilUIDotNet.UserControls;

namespace cadUIDotNet.Manager;

public class UserControlElementTreeMgrStoreyItemData : UserControlElementTreeMgrDefaultItemData
{
	/// <summary>
	/// Returns "" when there is no text slot; the colour getter returns Color.Empty in that case.
	/// </summary>
	public string Text
	{
		get
		{
			if (base.TextCount > 0)
			{
				return base.GetTextItem(0).Text;
			}
			return "";
		}
		set
		{
			if (base.TextCount > 0)
			{
				base.GetTextItem(0).Text = value;
			}
		}
	}

	public Color TextColor
	{
		get
		{
			if (base.TextCount > 0)
			{
				return base.GetTextItem(0).TextColor;
			}
			return Color.Empty;
		}
		set
		{
			if (base.TextCount > 0)
			{
				base.GetTextItem(0).TextColor = value;
			}
		}
	}

	public Font TextFont
	{
		set
		{
			if (base.TextCount > 0)
			{
				base.GetTextItem(0).Font = value;
			}
		}
	}

	public int ImageStoreyType
	{
		get
		{
			if (base.ImageCount > 1)
			{
				return base.GetImageItem(1).ImageIndex;
			}
			return -1;
		}
		set
		{
			if (base.ImageCount > 1)
			{
				base.GetImageItem(1).ImageIndex = value;
			}
		}
	}

	/// <summary>
	/// Removes any existing overlays on slot 1 and leaves only this one.
	/// </summary>
	public int ImageOverlayType
	{
		set
		{
			if (base.ImageCount > 1)
			{
				UserControlElementItemData.ImageItem imageItem = base.GetImageItem(1);
				imageItem.ClearOverlays();
				imageItem.AddOverlay(value);
			}
		}
	}

	/// <summary>
	/// Returns -1 when slot 2 does not exist; ImageStoreyLocked does the same for slot 3.
	/// </summary>
	public int ImageStoreyVisible
	{
		get
		{
			if (base.ImageCount > 2)
			{
				return base.GetImageItem(2).ImageIndex;
			}
			return -1;
		}
		set
		{
			if (base.ImageCount > 2)
			{
				base.GetImageItem(2).ImageIndex = value;
			}
		}
	}

	public int ImageStoreyLocked
	{
		get
		{
			if (base.ImageCount > 3)
			{
				return base.GetImageItem(3).ImageIndex;
			}
			return -1;
		}
		set
		{
			if (base.ImageCount > 3)
			{
				base.GetImageItem(3).ImageIndex = value;
			}
		}
	}

	public UserControlElementTreeMgrStoreyItemData()
	{
		base.TextCount = 1;
		// Slot 3 holds the lock image, so four slots are made.
		base.ImageCount = 4;
	}

	protected override string GetControlType()
	{
		return typeof(UserControlElementTreeMgrStoreyItem).Name;
	}

	/// <summary>
	/// Must match GetControlType, which names the same class.
	/// </summary>
	protected override UserControlElementItem GenerateControl()
	{
		return new UserControlElementTreeMgrStoreyItem();
	}

	protected override void LoadControl()
	{
		base.LoadControl();
	}
}
