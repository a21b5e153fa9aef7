/*
 * Shows a dialog filled by one tab control, and passes every page call (add, remove, index lookup,
 * by control or by window handle) straight to that control. When the form becomes visible or the
 * selected tab changes, the client area is resized to fit the selected page's control. On becoming
 * visible, the form is also centred on the screen under the mouse. Closing raises
 * FormCustomizeDotNetEvents.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CutilDotNet.Util;
using utilUIDotNet.Controls.Basic;
using utilUIDotNet.Forms;

namespace cadUIDotNet.Dialogs.Customize
{
    public class FormCustomizeTabControl : FormDialog
    {
        private IContainer components;
        private ControlTabControl controlTabSheet;

        /// <summary>
        /// Raised from FormClosing with a WindowClosedEventArgs; with no subscribers the
        /// null-conditional invoke does nothing.
        /// </summary>
        public event CutilDotNet.Util.DotNetCallbackEventHandler FormCustomizeDotNetEvents;

        public FormCustomizeTabControl() => this.InitializeComponent();

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public int AddPage(IntPtr pageControlHandle, string pageName) => this.controlTabSheet.AddPage(pageControlHandle, pageName);

        public int AddPage(Control pageControl, string pageName) => this.controlTabSheet.AddPage(pageControl, pageName);

        public void RemovePage(IntPtr pageControlHandle) => this.controlTabSheet.RemovePage(pageControlHandle);

        public void RemovePage(Control pageControl) => this.controlTabSheet.RemovePage(pageControl);

        public void RemovePage(int index) => this.controlTabSheet.RemovePage(index);

        public int GetPageIndex(IntPtr pageControlHandle) => this.controlTabSheet.GetPageIndex(pageControlHandle);

        public int GetPageIndex(Control pageControl) => this.controlTabSheet.GetPageIndex(pageControl);

        public int TabPageVisible
        {
            get => this.controlTabSheet.TabPageVisible;

            set => this.controlTabSheet.TabPageVisible = value;
        }

        private void ResizeByTabPageControl(bool relocate)
        {
            // With no pages, the method returns before the relocate step too, so the form is
            // neither sized nor centred.
            if (this.controlTabSheet.TabCount == 0)
            {
                return;
            }
            TabPage selectedTab = this.controlTabSheet.SelectedTab;
            if (selectedTab != null)
            {
                // Only a page whose Tag holds a Control drives sizing; any other tab keeps the
                // current size, but centring below still runs.
                if (selectedTab.Tag is Control childControl)
                {
                    API.RECT clientRECT;
                    if (API.GetClientRect(childControl.Handle, out clientRECT))
                    {
                        // The native client width is measured, then the offsets around the page
                        // are added: a 400-pixel child, Padding.X 6, margin 6 and tab Left 4 give
                        // 416.
                        int clientWidth = ((clientRECT.Width + this.controlTabSheet.Padding.X) + selectedTab.Margin.Horizontal) + selectedTab.Left;
                        int clientHeight = ((clientRECT.Height + this.controlTabSheet.Padding.Y) + selectedTab.Margin.Vertical) + selectedTab.Top;
                        this.ClientSize = new Size(clientWidth, clientHeight);
                    }
                }
            }
            if (relocate)
            {
                Rectangle workingArea = Screen.GetWorkingArea(Control.MousePosition);
                // Centring happens within the working area: width 1920 and form width 420 give X =
                // (1920 − 420) / 2 = 750, which is then shifted by the area's Left.
                Point location = new Point((workingArea.Width - this.Width) / 2, (workingArea.Height - this.Height) / 2);
                this.Location = new Point(workingArea.Left + location.X, workingArea.Top + location.Y);
            }
        }

        private void FormCustomizeTabControl_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // Passing true centres the form only when it is shown; tab switches pass false, so
                // the form is resized but not moved.
                this.ResizeByTabPageControl(true);
            }
        }

        private void controlTabSheet_SelectedIndexChanged(object sender, EventArgs e) => this.ResizeByTabPageControl(false);

        private void FormCustomizeTabControl_FormClosing(object sender, FormClosingEventArgs e) => this.FormCustomizeDotNetEvents?.Invoke(this, new WindowClosedEventArgs());

        private void InitializeComponent()
        {
            this.components = new Container();
            this.controlTabSheet = new ControlTabControl(this.components);
            this.SuspendLayout();
            // 
            // controlTabSheet
            // 
            this.controlTabSheet.Dock = DockStyle.Fill;
            this.controlTabSheet.Location = new Point(3, 3);
            this.controlTabSheet.Margin = new Padding(0);
            this.controlTabSheet.Name = "controlTabSheet";
            this.controlTabSheet.SelectedIndex = 0;
            this.controlTabSheet.Size = new Size(492, 400);
            this.controlTabSheet.TabIndex = 0;
            this.controlTabSheet.SelectedIndexChanged += new EventHandler(this.controlTabSheet_SelectedIndexChanged);
            // 
            // FormCustomizeTabControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(498, 406);
            this.Controls.Add(this.controlTabSheet);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.HideOnClose = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCustomizeTabControl";
            this.Padding = new Padding(3);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "CAD#3579#Anpassen";
            this.FormClosing += new FormClosingEventHandler(this.FormCustomizeTabControl_FormClosing);
            this.VisibleChanged += new EventHandler(this.FormCustomizeTabControl_VisibleChanged);
            this.ResumeLayout(false);
        }

        public class WindowClosedEventArgs : CutilDotNet.Util.DotNetCallbackArgs
        {
            /// <summary>
            /// Each instance carries a single Int32 parameter named ArgsID with the value 0.
            /// </summary>
            public WindowClosedEventArgs() => base.AddParam(new CutilDotNet.Util.DotNetCallbackArgsParamInt32("ArgsID", 0));
        }
    }
}
