/*
 * Owner-drawn tab control for the welcome screen. The constructors turn on user painting with
 * double buffering, so OnPaintBackground fills the area with a private dark back color and OnPaint
 * draws a separator line and every tab through DrawTab. Tabs share a fixed item size, which is
 * scaled for DPI and widened to the longest tab text the first time the control is shown.
 */
namespace cadUIDotNet.Settings {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using CutilDotNet.Helper;
	using utilUIDotNet.Controls.Basic;
	using static utilUIDotNet.utilUI;

	public class TabControlWelcomeScreen : ControlTabControl {
		private bool initialized = false;
		private Color backColor;
		private System.ComponentModel.IContainer components;

		[System.ComponentModel.Browsable(false)]
		public override Color BackColor {
			get {
				return backColor;
			}
			set {
				backColor = value;
			}
		}

		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Appearance")]
		[System.ComponentModel.Description("Die Vordergrundfarbe dieser Komponente für das Anzeigen von Text.")]
		public override Color ForeColor {
			get {
				return base.ForeColor;
			}
			set {
				base.ForeColor = value;
			}
		}

		private bool isFirstVisible = true;


		public TabControlWelcomeScreen() {
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			Font = utilUIDotNet.utilUI.Fonts.DefaultFont;
			InitializeComponent();
			Initialize();
		}

		public TabControlWelcomeScreen(System.ComponentModel.IContainer container) {
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			Font = utilUIDotNet.utilUI.Fonts.DefaultFont;

			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
			Initialize();
		}

		private void Initialize() {
			// The flag makes sure the defaults are applied once.
			if(!initialized) {
				backColor = System.Drawing.Color.FromArgb(40, 40, 40);
				SizeMode = TabSizeMode.Fixed;
				initialized = true;
			}
		}

		private void DrawTab(Graphics graphics, Int32 index, Rectangle rect) {
			// The first tab is stretched to the left edge, closing the gap before it; for example
			// a tab at X 2 with width 80 becomes X 0 with width 82.
			if(index == 0) {
				rect.Width = rect.Width + rect.X;
				rect.X = 0;
			}
			if(index == SelectedIndex) {
				// The selected tab is extended upward by the top margin and filled, so it stands
				// out from the outlined unselected tabs.
				rect.Y -= this.Margin.Top;
				rect.Height = rect.Height + this.Margin.Top;
				graphics.FillRectangle(SystemBrushes.ControlDarkDark, rect);
			} else {
				graphics.DrawRectangle(SystemPens.ControlDarkDark, rect);
			}

			TextRenderer.DrawText(graphics,
								  TabPages[index].Text,
								  this.Font,
								  rect, this.ForeColor,
								  TextFormatFlags.HorizontalCenter |
								  TextFormatFlags.VerticalCenter);
		}

		protected override void OnPaintBackground(PaintEventArgs pevent) {
			using(SolidBrush backBrush = new System.Drawing.SolidBrush(backColor)) {
				pevent.Graphics.FillRectangle(backBrush, pevent.ClipRectangle);
			}
		}

		protected override void OnPaint(PaintEventArgs e) {
			if(TabCount <= 0) {
				return;
			}
			// The line runs along the bottom of the tab strip, taken from the first tab's
			// rectangle, across the full client width.
			Rectangle rect = new Rectangle(ClientRectangle.Left, GetTabRect(0).Bottom, ClientRectangle.Width - 1, ClientRectangle.Height - (GetTabRect(0).Bottom + 1));
			e.Graphics.DrawLine(SystemPens.ControlDarkDark, rect.Location, new Point(rect.Right, rect.Top));
			for(Int32 i = 0; i < TabCount; i++) {
				rect = GetTabRect(i);
				this.DrawTab(e.Graphics, i, rect);
			}
		}

		protected override void OnVisibleChanged(EventArgs e) {
			base.OnVisibleChanged(e);
			// Runs only the first time the control becomes visible outside the designer, because
			// scaling ItemSize again would compound the DPI factor.
			if(Visible && isFirstVisible && !DesignMode) {
				int maxItemWidth = 0;
				ItemSize = DpiScale.ScaledSize(ItemSize);
				foreach(TabPage tabPage in TabPages) {
					// ItemSize only grows, so after the loop every fixed-size tab is as wide as
					// the widest text plus the horizontal margin.
					maxItemWidth = GraphicHelper.DisplayTextWidth(tabPage.Text, tabPage.Font, ClientSize.Width, Fonts.Formats.NoWrapNoLimitAndLineCentered) + this.Margin.Horizontal;
					if(ItemSize.Width < maxItemWidth) {
						ItemSize = new Size(maxItemWidth, ItemSize.Height);
					}
				}
				isFirstVisible = false;
			}
		}

		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
		}
	}
}
