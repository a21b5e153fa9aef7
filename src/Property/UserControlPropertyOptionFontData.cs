/*
 * Data model for a font option property: option strings, headers each with a list position, a
 * selected index, and an OptionChanged flag. UserControlPropertyOptionFont reads that flag to
 * decide whether to rebuild its combo, and clears it afterwards. The count setters and setters for
 * single entries raise the flag only when the count or content really changes. On deactivation the
 * data ends the control's edit, so a pending selection is committed.
 */
using System.Collections.Generic;
using cadUIDotNet.Property;

namespace cadUIDotNet.Property;

public class UserControlPropertyOptionFontData: UserControlPropertyBaseData
{
    /// <summary>
    /// A header left at the default Position of -1 is skipped by the font control.
    /// </summary>
    public class Header
	{
		string text = "";
		int position = -1;

		public Header( int position, string text)
		{
			this.text = text;
			this.position = position;
		}

		public Header()
		{
			text = "";
			position = -1;
		}

		public string Text
		{
			get { return text;}
			set { text = value;}
		}
		
		public int Position
		{
			get { return position;}
			set { position = value;}
		}
	}

	private List<string> propertyOptionList;
	private List<Header> propertyOptionHeader;
	private int selectedIndex;
	private bool optionChanged;

	public bool OptionChanged
	{
		get { return optionChanged;}
		set { optionChanged = value;}
	}

	public int OptionCount
	{
		get { return propertyOptionList.Count;}
		set 
		{
			// Growing pads with empty strings. Shrinking removes entries from the end and resets a
			// selection that is now out of range: with 5 options, index 4 selected and a new count
			// of 3, entries 3 and 4 are removed and selectedIndex becomes 0.
			if (propertyOptionList.Count != value)
				optionChanged = true;
			while( propertyOptionList.Count < value)
				propertyOptionList.Add("");
			if (propertyOptionList.Count > value) 
			{
				int count = propertyOptionList.Count - value;
				propertyOptionList.RemoveRange( value, count);
				if (selectedIndex >= value)	
				{
					selectedIndex = 0;
				}
			}
		}
	}

	public int OptionHeaderCount
	{
		get { return propertyOptionHeader.Count;}
		set 
		{
			// Works like OptionCount but pads with default headers and leaves the selection alone.
			if (propertyOptionHeader.Count != value)
				optionChanged = true;
			while( propertyOptionHeader.Count < value)
				propertyOptionHeader.Add( new Header());
			if (propertyOptionHeader.Count > value) 
			{
				int count = propertyOptionHeader.Count - value;
				propertyOptionHeader.RemoveRange( value, count);
			}
		}
	}

	public List<string> OptionList
	{
		get { return propertyOptionList;}
	}

	public List<Header> OptionHeader
	{
		get { return propertyOptionHeader;}
	}

	public void SetOption( int index, string text, int id)
	{
		// Any index past the end appends exactly one entry at the end: with 2 options, index 7
		// writes entry 2. A negative index writes nothing.
		if (index >= propertyOptionList.Count )
		{
			index = propertyOptionList.Count;
			propertyOptionList.Add("");
		}
		if (index > -1)
		{
			string oldText = propertyOptionList[index];
			if (oldText != text)
			{
				propertyOptionList[index] = text;
				optionChanged = true;
			}
		}
	}

	public void SetHeader( int index, int position, string text) 
	{
		// Same rule as SetOption: past the end appends one header, a negative index is ignored,
		// and the flag is raised only if the text or position differs.
		if (index >= propertyOptionHeader.Count)
		{
			index = propertyOptionHeader.Count;
			propertyOptionHeader.Add(new Header());
		}
		if (index > -1)
		{
			Header head = propertyOptionHeader[index];
			if ((head.Text != text) ||
				(head.Position != position))
			{
				head.Text = text;
				head.Position = position;
				optionChanged = true;
			}
		}
	}

	public int SelectedIndex
	{
		get { return selectedIndex;}
		set 
		{
			// Values below 0 or at or above the count become 0; this includes any value on an
			// empty list.
			if ( (propertyOptionList.Count > value) && (value > -1) ) 
			{
				if (selectedIndex != value)
					selectedIndex = value;
			}
			else 
			{
				selectedIndex = 0;
			}
		}
	}
	
	public UserControlPropertyOptionFontData() 
	{
		propertyOptionList = new List<string>();
		propertyOptionHeader = new List<Header>();
		selectedIndex = 0;
		optionChanged = false;
	}

	protected override string GetControlType() 
	{
		return typeof( UserControlPropertyOptionFont).Name;
	}

	protected override utilUIDotNet.UserControls.UserControlElementItem GenerateControl()
	{
		return new UserControlPropertyOptionFont();
	}


	protected override void LoadControl() 
	{
		base.LoadControl();
	}

	public override void DeactivateItem() 
	{
		// Does nothing when no control exists or when it is not a font option control.
		UserControlPropertyOptionFont fontControl = Control as UserControlPropertyOptionFont;
		if (fontControl != null)
		{
			fontControl.EndEdit();
		}
	}
}
