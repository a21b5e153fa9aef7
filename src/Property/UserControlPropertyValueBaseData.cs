/*
 * Provides the base data for editable value rows: value kind, unit, minimum and maximum value
 * width, input style, and sub-item width and position. ValueAsString is an empty string here and
 * ignores writes; typed subclasses override it. Editing state and ending an edit are handed to the
 * UserControlPropertyValueBase control.
 */
using utilUIDotNet.UserControls;

namespace cadUIDotNet.Property
{
    /// <summary>
    /// With TextOnly, the float and integer data show an invalid value as an empty string.
    /// </summary>
    public enum InputStyles { Standard, TextOnly };

    /// <summary>
    /// Base class for a flatproperty item
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Unnötige Unterdrückung entfernen", Justification = "<Pending>")]
    public class UserControlPropertyValueBaseData : UserControlPropertyBaseData
    {
        private int valueKind;
        private int maxValueWidth;
        private int minValueWidth;
        private string unit;
        private InputStyles inputStyle;

        private int subItemWidth;
        private int subItemPos;

        public int ValueKind
        {
            get { return valueKind; }
            set { valueKind = value; }
        }
        /// <summary>
        /// Always returns an empty string, and assignments are discarded.
        /// </summary>
        public virtual string ValueAsString
        {
            get { return ""; }
            set { return; }
        }
        public string Unit
        {
            get { return unit; }
            set { if (unit != value) unit = value; }
        }
        public int MaxValueWidth
        {
            get { return maxValueWidth; }
            set { maxValueWidth = value; }
        }
        public int MinValueWidth
        {
            get { return minValueWidth; }
            set { minValueWidth = value; }
        }
        public InputStyles InputStyle
        {
            get { return inputStyle; }
            set { inputStyle = value; }
        }

        public UserControlPropertyValueBaseData()
        {
            this.subItemWidth = 0;
            this.subItemPos = 0;
            this.maxValueWidth = 0;
            this.minValueWidth = 0;
            this.unit = "";
            this.inputStyle = InputStyles.Standard;
        }

        /// <summary>
        /// False when no control exists yet; otherwise the control's own editing state.
        /// </summary>
        public virtual bool Editing => this.Control != null && ((UserControlPropertyValueBase)this.Control).Editing;

        /// <summary>
        /// Ends an active edit on the control and calls Update so the result is painted right away.
        /// </summary>
        public override void RestoreItem(bool save)
        {
            if (this.Control != null && this.Control is UserControlPropertyValueBase)
            {
                UserControlPropertyValueBase valueControl = (UserControlPropertyValueBase)this.Control;
                if (valueControl.Editing)
                {
                    valueControl.EndEdit();
                    valueControl.Update();
                }
            }
        }
        public int SubItemWidth
        {
            get { return subItemWidth; }
            set { subItemWidth = value; }
        }
        public int SubItemPos
        {
            get { return subItemPos; }
            set { subItemPos = value; }
        }
        // Overwitten methods from UserControlElementItem
        protected override string GetControlType()
        {
            return typeof(UserControlPropertyValueBase).Name;
        }
        protected override UserControlElementItem GenerateControl()
        {
            return new UserControlPropertyValueBase();
        }
        protected override void LoadControl()
        {
            base.LoadControl();
        }
        /// <summary>
        /// Only ends the edit on the control; the base DeactivateItem is not called.
        /// </summary>
        public override void DeactivateItem()
        {
            UserControlPropertyValueBase item = this.Control as UserControlPropertyValueBase;
            if (item != null)
                item.EndEdit();
        }
    } // UserControlPropertyValueBaseData
} // cadUIDotNet.Property
