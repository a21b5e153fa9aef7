/*
 * Holds the data behind a property row: lock state, a validity flag, font, font color, tooltip
 * text and a ValueChanged event. GenerateControl creates a UserControlPropertyBase. The font is
 * pushed to that control when it loads and again whenever Font changes. Locking switches the font
 * color to the disabled text color, and activation is refused while the item is locked or
 * disabled.
 */
using CutilDotNet.Constants;
using System.Drawing;
using utilUIDotNet.UserControls;
using static utilUIDotNet.utilUI;

namespace cadUIDotNet.Property
{
    public  class UserControlPropertyBaseData : UserControlElementItemData
    {
        // Own member variables
        private bool locked;
        /// <summary>
        /// Starts true; the value setters of derived types set it from their parsing and range
        /// checks.
        /// </summary>
        private bool valid;
        private Font font;
        private Color fontColor;
        private string tooltipText;
        private bool isContainerItem;

        /// <summary>
        /// Raised only through NotifyValueChanged, for example when a button row is pressed.
        /// </summary>
        public event ValueChangedEventHandler ValueChanged;
        public delegate void ValueChangedEventHandler(UserControlPropertyBaseData propertyData);

        public bool IsContainerItem
        {
            get { return isContainerItem; }
            set { isContainerItem= value; }
        }
        /// <summary>
        /// Changes FontColor only when the lock state actually changes. A later direct FontColor
        /// assignment overrides the lock color.
        /// </summary>
        public bool Locked
        {
            get { return locked; }
            set
            {
                if (locked != value)
                {
                    locked = value;
                    if (locked == true)
                        this.FontColor = Colors.DisabledTextColor;
                    else
                        this.FontColor = Colors.DefaultTextColor;
                }
            }
        }
        public bool Valid
        {
            get { return valid; }
            set
            {
                if (valid != value)
                {
                    valid = value;
                }
            }
        }
        public Font Font
        {
            get { return font; }
            set
            {
                // Pushes the font to the control when one already exists. A control created later
                // gets it in LoadControl.
                if (font != value)
                {
                    font = value;
                    if (this.Control != null)
                        this.Control.Font = value;
                }
            }
        }
        public Color FontColor
        {
            get { return fontColor; }
            set
            {
                fontColor = value;
            }
        }
        public string ToolTipText
        {
            get { return tooltipText; }
            set { tooltipText = value; }
        }

        // Constructors
        public UserControlPropertyBaseData()
            : base()
        {
            // Set default size
            this.Size = new Size(100, Offsets.MinHeightManager);
            // Set default values
            locked = false;
            font = Fonts.DefaultFont;
            fontColor = Colors.DefaultTextColor;
            tooltipText = null;
            isContainerItem = false;
            valid = true;
            this.SetEmphasizable(false);
        }

        // Overwitten methods from UserControlElementItemData
        protected override string GetControlType()
        {
            return typeof(UserControlPropertyBaseData).Name;
        }
        protected override UserControlElementItem GenerateControl()
        {
            return new UserControlPropertyBase();
        }
        protected override void LoadControl()
        {
            // The font is applied before base.LoadControl runs.
            this.Control.Font = this.Font;
            base.LoadControl();
        }
        /// <summary>
        /// Passes this data object to every subscriber; with no subscribers nothing happens.
        /// </summary>
        internal void NotifyValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged(this);
        }
        /// <summary>
        /// Returns the current height; derived types may override it.
        /// </summary>
        public virtual int DefaultHeight()
        {
            return Size.Height;
        }

        /// <summary>
        /// A locked or disabled item returns false without calling the base, so it never becomes
        /// active.
        /// </summary>
        public override bool SetActivateItem(long milliseconds)
        {
            bool returnValue = false;
            if ((Locked == false) && Enabled)
            {
                returnValue = base.SetActivateItem(milliseconds);
            }
            return returnValue;
        }
        public override  void DeactivateItem()
        {
            base.DeactivateItem();
        }

    } // UserControlPropertyBaseData
} // cadUIDotNet.Property
