/*
 * Data model for one storey table row: a text slot and two image slots, storey type in slot 0 and
 * storey state in slot 1. The element table uses GetControlType and GenerateControl to build the
 * matching row control. SetImagePosition centres the images inside the minimum width and returns
 * the x position where the next content starts.
 */
using System.Drawing;

using utilUIDotNet.UserControls;
using static utilUIDotNet.utilUI;

namespace cadUIDotNet.Manager;

public class UserControlElementTableMgrStoreyItemData : UserControlElementTableItemData
{
	private bool isRow;

	/// <summary>
	/// Assumes text slot 0 exists; the constructor sets TextCount to 1.
	/// </summary>
	public string Text
	{
		get
		{
			return base.GetTextItem(0).Text;
		}
		set
		{
			base.GetTextItem(0).Text = value;
		}
	}

	public Color TextColor
	{
		get
		{
			return base.GetTextItem(0).TextColor;
		}
		set
		{
			base.GetTextItem(0).TextColor = value;
		}
	}

	public Font TextFont
	{
		set
		{
			base.GetTextItem(0).Font = value;
		}
	}

	public new int ImageCount
	{
		get
		{
			return base.ImageCount;
		}
		set
		{
			base.ImageCount = value;
		}
	}

	/// <summary>
	/// Slot 0; the getter returns -1 when there is no image slot, and the setter then does nothing.
	/// </summary>
	public int ImageStoreyType
	{
		get
		{
			if (base.ImageCount > 0)
			{
				return base.GetImageItem(0).ImageIndex;
			}
			return -1;
		}
		set
		{
			if (base.ImageCount > 0)
			{
				base.GetImageItem(0).ImageIndex = value;
			}
		}
	}

	/// <summary>
	/// Removes any existing overlays on slot 0 and leaves only this one.
	/// </summary>
	public int ImageOverlayType
	{
		set
		{
			if (base.ImageCount > 0)
			{
				UserControlElementItemData.ImageItem imageItem = base.GetImageItem(0);
				imageItem.ClearOverlays();
				imageItem.AddOverlay(value);
			}
		}
	}

	public int ImageStoreyState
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

	public bool IsRow
	{
		get
		{
			return isRow;
		}
		set
		{
			isRow = value;
		}
	}

	/// <summary>
	/// Height and minimum width are DPI-scaled from 20 and 32, and the starting size is minimum
	/// width by default height.
	/// </summary>
	public UserControlElementTableMgrStoreyItemData()
	{
		isRow = false;
		base.DefaultHeight = DpiScale.ScaledValue(20);
		base.MinimumWidth = DpiScale.ScaledValue(32);
		base.TextCount = 1;
		ImageCount = 2;
		base.Size = new Size(base.MinimumWidth, base.DefaultHeight);
	}

	protected override string GetControlType()
	{
		return typeof(UserControlElementTableMgrStoreyItem).Name;
	}

	protected override UserControlElementItem GenerateControl()
	{
		return new UserControlElementTableMgrStoreyItem();
	}

	protected override void LoadControl()
	{
		base.LoadControl();
	}

	/// <summary>
	/// Only images with an index above -1 count toward the width, but every slot gets placed. For
	/// example, with MinimumWidth 32, two 16-wide images and spacing 2: width 16 + 16 + 2 = 34,
	/// start (32 - 34) / 2 = -1, which falls back to 2; the images go at 2 and 20, and the method
	/// returns 40. When no image counts, the posX passed in is returned unchanged.
	/// </summary>
	protected override int SetImagePosition(int ImageSpaceX, int posX)
	{
		UserControlElementItemData.ImageItem imageItem = null;
		if (ImageCount > 0)
		{
			int imagesWidth = 0;
			for (int i = 0; i < ImageCount; i++)
			{
				imageItem = base.GetImageItem(i);
				if (imageItem != null && imageItem.ImageIndex > -1)
				{
					imagesWidth += imageItem.Size.Width;
					if (imageItem.Size.Width > 0 && i > 0)
					{
						imagesWidth += ImageSpaceX;
					}
				}
			}
			if (imagesWidth > 0)
			{
				posX = (base.MinimumWidth - imagesWidth) / 2;
				if (posX < 0)
				{
					posX = ImageSpaceX;
				}
				for (int j = 0; j < ImageCount; j++)
				{
					imageItem = base.GetImageItem(j);
					if (imageItem != null)
					{
						imageItem.Left = posX;
						imageItem.Top = (base.Size.Height - imageItem.Size.Height) / 2;
						posX += imageItem.Size.Width + ImageSpaceX;
					}
				}
				posX += ImageSpaceX;
			}
		}
		return posX;
	}
}
