/*
 * Data for an image option property: image entries that each hold a handle, a transparency color
 * and text, plus a selected index, an OptionChanged flag for the control, and ShowText. It also
 * governs the element's height. Without text the height targets a scaled 50, and with text a
 * scaled 60. Both the Size setter and the ShowText setter route through CheckSize, and
 * DefaultHeight reports the same two values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using cadUIDotNet.Property;

namespace cadUIDotNet.Property;

public class UserControlPropertyOptionImageData: UserControlPropertyBaseData 
{
	public class OptionImageDataItem
	{
		IntPtr imageHandler;
		Color transparence;
		string text;

		public IntPtr ImageHandler
		{
			get { return imageHandler;}
			set { imageHandler = value;}
		}

		public Color Transparence
		{
			get { return transparence;}
			set { transparence = value;}
		}

		public string Text
		{
			get { return text;}
			set { text = value;}
		}

		public OptionImageDataItem()
		{
			this.imageHandler = IntPtr.Zero;
			this.transparence = Color.Empty;
			this.text = null;
		}

		public OptionImageDataItem( IntPtr imageHandler, Color transparence, string text)
		{
			this.imageHandler = imageHandler;
			this.transparence = transparence;
			this.text = text;
		}
	}
	
	/// <summary>
	/// Public so the image control can read entries by index while it rebuilds.
	/// </summary>
	public List<OptionImageDataItem> propertyOptionImageDataList;
	private int selectedIndex;
	private bool optionChanged;
	private bool showText;

	public int OptionCount
	{
		get { return propertyOptionImageDataList.Count;}
		set 
		{
			// This setter never raises optionChanged; the control notices a new count by comparing
			// its item count with OptionCount. Shrinking from 4 entries to 2 removes the last two,
			// and a selection of 3 becomes 0.
			if (propertyOptionImageDataList != null)
			{
				while( propertyOptionImageDataList.Count < value)
					propertyOptionImageDataList.Add(  new OptionImageDataItem());
				if ( propertyOptionImageDataList.Count > value)
				{
					int count = propertyOptionImageDataList.Count - value;
					propertyOptionImageDataList.RemoveRange( propertyOptionImageDataList.Count-count, count);
					if (selectedIndex >= value)
					{
						selectedIndex = 0;
					}
				}
			}
		}
	}

	public bool OptionChanged
	{
		get { return optionChanged;}
		set { optionChanged = value;}
	}

	public void SetOption( int index, IntPtr hImage) 
	{
		// The shorter overloads fill in Color.Empty and an empty string as defaults.
		SetOption( index, hImage, Color.Empty, "");
	}

	public void SetOption( int index, IntPtr hImage, string text) 
	{
		SetOption( index, hImage, Color.Empty, text);
	}

	public void SetOption( int index, IntPtr hImage, Color transparence) 
	{
		SetOption( index, hImage, transparence, "");
	}

	public void SetOption( int index, IntPtr hImage, Color transparence, string text) 
	{
		// An index at or past the count is ignored rather than appended, and the flag is raised
		// only if the handle, text or color differs.
		if (index < propertyOptionImageDataList.Count)
		{
			OptionImageDataItem item = propertyOptionImageDataList[index];
			if ((item.ImageHandler != hImage) ||
				(item.Text != text) ||
				(item.Transparence != transparence))
			{
				item.ImageHandler = hImage;
				item.Transparence = transparence;
				item.Text = text;
				optionChanged = true;
			}
		}
	}

	public int SelectedIndex
	{
		get { return selectedIndex;}
		set 
		{
			// Any value at or above the count becomes 0; with 3 entries, 5 becomes 0.
			if (propertyOptionImageDataList.Count > value)
				selectedIndex = value;
			else
				selectedIndex = 0;
		}
	}

	public bool ShowText
	{
		set 
		{
			if (ShowText != value) 
			{
				showText = value;
				// Passing false sets the height to the target for the new mode, whatever the
				// current height is.
				CheckSize( false);
				base.Refresh();
			}
		}
		get { return showText;}
	}

	public new Size Size
	{
		set 
		{ 
			if (base.Size != value)
			{
				base.Size = value;
				// Passing true only lowers the height: with text shown at scale 1, a height of 80
				// becomes 60, while 40 stays 40.
				CheckSize( true);
			}
		}
		get { return base.Size;}
	}

	void CheckSize( bool compareHeight)
	{
		int minButtonHeight = utilUIDotNet.utilUI.DpiScale.ScaledValue( 50);
		int minTextButtonHeight = utilUIDotNet.utilUI.DpiScale.ScaledValue( 60);
		if (!showText)
		{
			if (!compareHeight || (base.Size.Height > minButtonHeight)) 
			{
				base.Size = new Size( base.Size.Width, minButtonHeight);
			}
		}
		else
		{
			if (!compareHeight || (base.Size.Height > minTextButtonHeight)) 
			{
				base.Size = new Size( base.Size.Width, minTextButtonHeight);
			}
		}
	}

	public UserControlPropertyOptionImageData()
	{
		// This runs CheckSize(true) while showText is still false, so the no-text limit applies to
		// the initial height.
		Size = utilUIDotNet.utilUI.DpiScale.ScaledSize( new Size( 100, 60));
		propertyOptionImageDataList = new List<OptionImageDataItem>();
		optionChanged = false;
		showText = true;
	}

	protected override string GetControlType() 
	{
		return typeof( UserControlPropertyOptionImage).Name;
	}

	protected override utilUIDotNet.UserControls.UserControlElementItem GenerateControl()
	{
		return new UserControlPropertyOptionImage();
	}

	protected override void LoadControl() 
	{
		base.LoadControl();
	}

	/// <summary>
	/// Mirrors CheckSize's targets: a scaled 60 with text and a scaled 50 without.
	/// </summary>
	public override int DefaultHeight()
	{
		int height = 50;
		if (ShowText)
			height = 60;
		return utilUIDotNet.utilUI.DpiScale.ScaledValue( height);
	}
}
