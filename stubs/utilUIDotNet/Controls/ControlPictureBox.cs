// Stand-in for the maker's picture box (the library can't be had): only the members cadUIDotNet uses.
// It shows the named image of the shared image list (art that is not here is a blank placeholder) and a tooltip.
using System.Drawing;
using System.Windows.Forms;

namespace utilUIDotNet.Controls
{
	public class ControlPictureBox : PictureBox
	{
		private readonly ToolTip toolTip = new ToolTip();
		private string resourceImage = "";
		private string tooltipText = "";

		/// <summary>The colour that shows as transparent in the image.</summary>
		public Color TransparenceColor { get; set; }

		/// <summary>Name of the image to show; empty shows none.</summary>
		public string ResourceImage
		{
			get { return resourceImage; }
			set
			{
				resourceImage = value ?? "";
				Image = resourceImage.Length == 0 ? null : utilUI.ResourceImageList.GetBitmap(resourceImage, TransparenceColor);
			}
		}

		public string TooltipText
		{
			get { return tooltipText; }
			set { tooltipText = value ?? ""; toolTip.SetToolTip(this, tooltipText); }
		}
	}
}
