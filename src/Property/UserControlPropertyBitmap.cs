/*
 * Shows an image for a bitmap property row. On each update it loads the image either from a GDI
 * bitmap handle or from the parent element's image list. A list image is looked up by its cached
 * index or by name; a missing name is added as a resource and the resolved index is written back
 * to the data. When the size changes, the width becomes the image width plus 2 and the image is
 * drawn stretched over imageWidth by imageHeight. Clicks and double clicks are raised only while
 * the item is locked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using utilUIDotNet.UserControls;
using static utilUIDotNet.utilUI;

namespace cadUIDotNet.Property
{
    [ToolboxItem(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Unnötige Unterdrückung entfernen", Justification = "<Pending>")]
    public partial class UserControlPropertyBitmap : UserControlPropertyBase
    {
        /// <summary>
        /// The target size for drawing, copied from the control size on resize; both start at 1.
        /// </summary>
        private int imageHeight, imageWidth;
        private Image propertyImage;
        /// <summary>
        /// True when propertyImage was created from a handle by this control, so that image is
        /// disposed when the next one replaces it.
        /// </summary>
        private bool imageFromHandle;

        // Constructor
       public UserControlPropertyBitmap()
            : base()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            this.imageHeight = 1;
            this.imageWidth = 1;
            this.propertyImage = null;
        }
        private void UpdateControl(UserControlPropertyBitmapData bitmapData, UserControlElementItem.UpdateControlArgs args)
        {
            // -1 means the name has not been resolved to a list index.
            int imageIndex = -1;
            bool heightChanged = false;
            // Loads when the data item changed, or when a name is set but not yet resolved
            // (ImageIndex -1). An image from a handle without a list is rebuilt on every update,
            // releasing the one made before; images of the list are shared and stay.
            if ((args.DataItemChanged && bitmapData.BitmapName != null) || (bitmapData.BitmapName != null && bitmapData.ImageIndex == -1) || bitmapData.IsBitmapWithoutList)
            {
                if (bitmapData.IsBitmapWithoutList)
                {
                    Image handleImage = Image.FromHbitmap(bitmapData.BitmapWithoutList);
                    if (this.imageFromHandle)
                        this.propertyImage.Dispose();
                    this.propertyImage = handleImage;
                }
                else
                {
                    if (bitmapData.ParentElement != null)
                    {
                        // The control height is passed as the requested height when a resource is
                        // added. Setting heightChanged forces the resize step further down.
                        this.imageHeight = this.Height; heightChanged = true;
                        if (bitmapData.ImageIndex >= 0)
                            this.propertyImage = bitmapData.ParentElement.ImageList[bitmapData.ImageIndex];
                        else
                        {
                            // If the name is not in the list, it is added with the transparency
                            // color. When the index stays -1, ImageIndex is stored as -1 and the
                            // next update tries again.
                            imageIndex = bitmapData.ParentElement.ImageList.IndexOf(bitmapData.BitmapName);
                            if (imageIndex < 0)
                                imageIndex = bitmapData.ParentElement.ImageList.AddResource(bitmapData.BitmapName, this.imageHeight, Colors.TransparencyImage);
                            if (imageIndex >= 0)
                                this.propertyImage = bitmapData.ParentElement.ImageList[imageIndex];
                            bitmapData.ImageIndex = imageIndex;
                        }
                    }
                }
                // MakeTransparent changes the loaded bitmap itself and runs on every load while
                // TransparentColor is set.
                if (this.propertyImage != null && bitmapData.TransparentColor != Color.Empty)
                    ((Bitmap)this.propertyImage).MakeTransparent(bitmapData.TransparentColor);
                // Records ownership after loading, so the next handle image knows whether to
                // dispose this one.
                this.imageFromHandle = bitmapData.IsBitmapWithoutList;
            }
            // Example: a 16-pixel-wide image makes the control 18 wide. The image is then
            // stretched to the full control width and height.
            if (args.SizeChanged || heightChanged)
            {
                if (this.propertyImage != null)
                    this.Width = this.propertyImage.Width + 2;
                this.imageWidth = this.Width;
                this.imageHeight = this.Height;
                this.Refresh();
            }
        }
        // Overwitten methods from UserControlElementItem
        protected override void UpdateControl(UserControlElementItem.UpdateControlArgs args)
        {
            // The base update runs first, then the bitmap-specific loading.
            base.UpdateControl(args);
            if (args.ItemData != null && args.ItemData is UserControlPropertyBitmapData)
                this.UpdateControl((UserControlPropertyBitmapData)args.ItemData, args);
        }
        // Draw event
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.propertyImage != null)
            {
                // The whole source image is scaled into the target rectangle.
                Rectangle targetRectangle = new Rectangle(0, 0, this.imageWidth, this.imageHeight);
                Rectangle sourceRectangle = new Rectangle(new Point(0, 0), this.propertyImage.Size);
                e.Graphics.DrawImage(this.propertyImage, targetRectangle, sourceRectangle, GraphicsUnit.Pixel);
            }
        }
        /// <summary>
        /// An unlocked bitmap raises neither Click nor DoubleClick. A locked one raises the base
        /// click path with this control as Sender; the incoming event args are not passed on.
        /// </summary>
        private void SelectImage(EventArgs e, bool doubleClicked)
        {
            if (this.ItemData != null && this.ItemData is UserControlPropertyBitmapData)
            {
                if (((UserControlPropertyBitmapData)this.ItemData).Locked)
                {
                    PropertyContainerEventArgs imageArgs = new PropertyContainerEventArgs(this);
                    if (doubleClicked)
                        base.OnDoubleClick(imageArgs);
                    else
                        base.OnClick(imageArgs);
                }
            }
        }
        /// <summary>
        /// Hover always goes to the base with this control as Sender, and the base forwards it to
        /// an adopting container.
        /// </summary>
        protected override void OnMouseHover(EventArgs e)
        {
            PropertyContainerEventArgs imageArgs = new PropertyContainerEventArgs(this);
            base.OnMouseHover(imageArgs);
        }
        protected override void OnClick(EventArgs e)
        {
            this.SelectImage(e, false);
        }
        protected override void OnDoubleClick(EventArgs e)
        {
            this.SelectImage(e, true);
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UserControlPropertyBitmap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "UserControlPropertyBitmap";
            this.Size = new System.Drawing.Size(60, 30);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
