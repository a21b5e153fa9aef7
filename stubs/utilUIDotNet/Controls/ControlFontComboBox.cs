// Stand-in for the maker's font combo box (the library can't be had): only the members cadUIDotNet uses.
// A combo box of font names, each drawn in its own font; a header is a caption drawn in the list at the right of
// the entry at its position, below a line (headers are not entries, so entry indexes stay those of the font list).
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace utilUIDotNet.Controls.Basic
{
	public class ControlFontComboBox : ComboBox
	{
		private readonly Dictionary<int, string> headers = new Dictionary<int, string>();

		public ControlFontComboBox(IContainer container)
		{
			container?.Add(this);
		}

		/// <summary>Shows the text as the caption of the entries from the position on (one caption per position).</summary>
		public void AddHeader(int position, string text)
		{
			headers[position] = text;
		}

		public void SetItem(int index, string fontName)
		{
			if (!Equals(Items[index], fontName))
				Items[index] = fontName;
		}

		/// <summary>The font name of the selected entry, empty when none is selected.</summary>
		public string SelectedFontName => SelectedIndex >= 0 ? Items[SelectedIndex].ToString() : "";

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem(e);
			if (e.Index < 0 || e.Index >= Items.Count)
				return;
			bool selected = (e.State & DrawItemState.Selected) != 0;
			e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Window, e.Bounds);
			string name = Items[e.Index].ToString();
			using (var font = new Font(name.Length > 0 ? name : Font.Name, Font.Size))
				TextRenderer.DrawText(e.Graphics, name, font, e.Bounds, selected ? SystemColors.HighlightText : SystemColors.WindowText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
			if ((e.State & DrawItemState.ComboBoxEdit) == 0 && headers.TryGetValue(e.Index, out string header))
			{
				e.Graphics.DrawLine(SystemPens.GrayText, e.Bounds.Left, e.Bounds.Top, e.Bounds.Right, e.Bounds.Top);
				using (var headerFont = new Font(Font, FontStyle.Bold))
					TextRenderer.DrawText(e.Graphics, header, headerFont, e.Bounds, SystemColors.GrayText, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
			}
		}
	}
}
