/*
 * Holds a line type property as an integer and gets the preview bitmap for it lazily. The data
 * sends a GetBitmapFromLineTypeCallbackEventArgs through Callback, and the handler fills in
 * Bitmap. Changing LineType disposes the cached bitmap, so the next read asks again.
 * EnableNoLinetype starts false and EnableFreeLinetypes starts true.
 */
using System;
using System.Drawing;
using utilUIDotNet.UserControls;

namespace cadUIDotNet.Property
{
    /// <summary>
    /// Type for a line type property
    /// </summary>
    public class UserControlPropertyLineTypeData : UserControlPropertyBaseData
    {
        // Class for a event to get the bitmap from a UserControlPropertyLineTypeData
        public class GetBitmapFromLineTypeCallbackEventArgs : ElementCallbackArgs
        {
            // Own Member variables
            private int lineType;
            /// <summary>
            /// Left null by the constructor; the callback handler sets it.
            /// </summary>
            private Bitmap bitmap;

            // Properties
            public int LineType
            {
                get { return lineType; }
            }
            public Bitmap Bitmap
            {
                get { return bitmap; }
                set { bitmap = value; }
            }

            // Constructor
            public GetBitmapFromLineTypeCallbackEventArgs(UserControlElement element, int lineType)
                : base(element)
            {
                this.lineType = lineType;
            }
        } // Class GetBitmapFromLineTypeCallbackEventArgs

        // Own member variables
        private int lineType;
        /// <summary>
        /// Owned by this data: it is disposed when LineType changes to a different value.
        /// </summary>
        private Bitmap lineTypeBitmap;
        private bool enableNoLinetype;
        private bool enableFreeLinetypes;

        // Constructors
        public UserControlPropertyLineTypeData()
            : base()
        {
            this.enableNoLinetype = false;
            this.enableFreeLinetypes = true;
        }

        public int LineType
        {
            get { return lineType; }
            set
            {
                // Assigning the same line type keeps the cached bitmap.
                if (lineType != value)
                {
                    lineType = value;
                    if (lineTypeBitmap != null)
                    {
                        lineTypeBitmap.Dispose();
                        lineTypeBitmap = null;
                    }
                }
            }
        }
        /// <summary>
        /// When no bitmap comes back, the cache stays null and the next read sends the callback
        /// again.
        /// </summary>
        public Bitmap LineTypeBitmap
        {
            get
            {
                if (this.lineTypeBitmap == null)
                    this.lineTypeBitmap = this.GetLineTypeBitmap();
                return lineTypeBitmap;
            }
        }
        public bool EnableNoLinetype
        {
            get { return enableNoLinetype; }
            set { enableNoLinetype = value; }
        }
        public bool EnableFreeLinetypes
        {
            get { return enableFreeLinetypes; }
            set { enableFreeLinetypes = value; }
        }
        // Overwitten methods from UserControlElementItemData
        protected override string GetControlType()
        {
            return typeof(UserControlPropertyLineType).Name;
        }
        protected override UserControlElementItem GenerateControl()
        {
            return new UserControlPropertyLineType();
        }
        protected override void LoadControl()
        {
            base.LoadControl();
        }
        // Own methods
        private Bitmap GetLineTypeBitmap()
        {
            // Send a callback event to get the bitmap of the linetype from the parent
            if (this.ParentElement != null)
            {
                GetBitmapFromLineTypeCallbackEventArgs lineTypeArgs = new GetBitmapFromLineTypeCallbackEventArgs(this.ParentElement, this.LineType);
                // The bitmap is taken only when Callback reports the event as handled, and it may
                // still be null.
                if (this.Callback(lineTypeArgs))
                    return lineTypeArgs.Bitmap;
            }
            return null;
        }

    } // UserControlPropertyLineTypeData
} // cadUIDotNet.Property
