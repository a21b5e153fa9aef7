/*
 * Holds the state behind a bitmap property element: a transparent color, a bitmap name with an
 * image index, or a raw image handle used without a list. It names and creates a
 * UserControlPropertyBitmap as its control. Changing the name resets the index and calls Update.
 * Changing the index calls Update unless AlreadyUpdating is set.
 */
using System;
using System.Drawing;
using cadUIDotNet.Property;

namespace cadUIDotNet.Property;

public class UserControlPropertyBitmapData: UserControlPropertyBaseData 
{
	private Color transparentColor;
	private int imageIndex;
	private String bitmapName;
	/// <summary>
	/// While true, a new ImageIndex value is stored without calling Update; it is written only
	/// through AlreadyUpdating.
	/// </summary>
	private bool alreadyUpdating;
	private IntPtr hImage;
	private bool isBitmapWithoutList;
	public bool AlreadyUpdating
	{
		set { alreadyUpdating = value;}
	}

	public bool IsBitmapWithoutList
	{
		get { return isBitmapWithoutList;}
	}

	public UserControlPropertyBitmapData()
	{
		transparentColor = Color.Empty;
		bitmapName = null;
		imageIndex = -1;
		alreadyUpdating = false;
		this.isBitmapWithoutList = false;
		this.hImage = new IntPtr();
	}

	protected override string GetControlType() 
	{
		return typeof( UserControlPropertyBitmap).Name;
	}
	
	protected override utilUIDotNet.UserControls.UserControlElementItem GenerateControl()
	{
		return new UserControlPropertyBitmap();
	}

	protected override void LoadControl() 
	{
		base.LoadControl();
	}

	public Color TransparentColor
	{
		get { return transparentColor;}
		set { transparentColor = value;}
	}

	public int ImageIndex
	{
		get { return imageIndex;}
		set 
		{
			if (imageIndex != value) 
			{
				imageIndex = value;
				if (!alreadyUpdating)
				{
					// to set imageIndex on bitmap control
					Update();
				}
			}
		}
	}

	public String BitmapName
	{
		get { return bitmapName;}
		set 
		{ 
			if (bitmapName != value) 
			{
				bitmapName = value;
				// A new name discards the old index, putting it back to -1, the value a fresh
				// instance starts with.
				imageIndex = -1;
				// to set imageIndex on bitmap control
				Update();
			}
		}
	}

	public IntPtr BitmapWithoutList
	{
		get { return hImage;}
		set { hImage = value;
			// Any nonzero handle turns IsBitmapWithoutList on, and IntPtr.Zero turns it off, so
			// the flag always follows the last handle set.
			if (hImage != IntPtr.Zero)
			{
				isBitmapWithoutList = true;
			}
			else 
			{
				isBitmapWithoutList = false;
			}
		}
	}
}
