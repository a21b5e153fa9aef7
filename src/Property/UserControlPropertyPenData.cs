/*
 * Data for a pen property. It stores a pen number and its display options, and resolves the pen's
 * color lazily through a callback to the parent element. Setting Pen marks the color stale. The
 * next read of Color builds GetColorFromPenCallbackEventArgs from the pen, the fill flag and the
 * back-color flag. It uses the color the handler filled in when Callback returns true, and
 * SystemColors.Control otherwise. EmptyText starts as a translated message with a built-in
 * fallback.
 */
using System.Drawing;
using cadUIDotNet;
using cadUIDotNet.Property;

namespace cadUIDotNet.Property;

public class UserControlPropertyPenData: UserControlPropertyBaseData 
{
	/// <summary>
	/// Pen is read-only for the handler, while Color, Fill and EnableBackColor can be set by it.
	/// </summary>
	public class GetColorFromPenCallbackEventArgs: utilUIDotNet.UserControls.ElementCallbackArgs
	{
		int pen;

		public int Pen 
		{
			get { return pen;}
		}
		Color color;

		public Color Color 
		{
			get { return color;}
			set { color = value;}
		}

		bool fill;
		public bool Fill 
		{
			get { return fill;}
			set { fill = value;}
		}

		bool enableBackColor;
		public bool EnableBackColor 
		{
			get { return enableBackColor;}
			set { enableBackColor = value;}
		}

		public GetColorFromPenCallbackEventArgs( utilUIDotNet.UserControls.UserControlElement element, int pen, bool fill, bool enableBackColor) : base( element) 
		{
			this.pen = pen;
			this.fill = fill;
			this.enableBackColor = enableBackColor;
		}
	}

	private int pen;
	private Color color;
	private bool reloadColor;
	private bool fill;
	private bool enableNoColor;
	private bool enableBackColor;
	private string emptyText;

	public int Pen
	{
		get { return pen;}
		set 
		{
			pen = value;
			// Only a new pen marks the color stale; changing Fill or EnableBackColor does not
			// trigger a new lookup.
			reloadColor = true;
		}
	}

	public Color Color
	{
		get 
		{
			if (reloadColor)
			{
				// The flag is cleared before the lookup, so even the fallback color stays cached
				// until Pen is set again.
				reloadColor = false;
				color = GetColorFromPen();
			}
			return color;
		}
	}
	
	public bool Fill
	{
		get { return fill;}
		set { fill = value;}
	}

	public bool EnableNoColor
	{
		get { return enableNoColor;}
		set { enableNoColor = value;}
	}

	public bool EnableBackColor
	{
		get { return enableBackColor;}
		set { enableBackColor = value;}
	}

	public string EmptyText
	{
		get { return emptyText;}
		set { emptyText = value;}
	}

	public UserControlPropertyPenData()
	{
		reloadColor = true;
		enableBackColor = false;
		enableNoColor = false;
		fill = false;
		emptyText = CutilDotNet.Translation.TrtMsg.Get(
				CutilDotNet.Translation.TrtMsg.Group.UI, 10066, "< keine Farbe >");
	}

	protected override string GetControlType() 
	{
		return typeof( UserControlPropertyPen).Name;
	}

	protected override utilUIDotNet.UserControls.UserControlElementItem GenerateControl()
	{
		return new UserControlPropertyPen();
	}

	protected override void LoadControl() 
	{
		base.LoadControl();
	}

	private Color GetColorFromPen()
	{
		// Without a parent element no callback is made, and the system control color is returned.
		if (ParentElement != null)
		{
			GetColorFromPenCallbackEventArgs args = new GetColorFromPenCallbackEventArgs( ParentElement, pen, fill, enableBackColor);
			if (base.Callback( args)) 
			{
				return args.Color;
			}
		}
		return SystemColors.Control;
	}
}
