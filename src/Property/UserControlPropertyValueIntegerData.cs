/*
 * Holds an int property. Value accepts a number only within MinValue and MaxValue, where 0 means
 * no bound, and sets Valid accordingly. ValueAsString formats and parses through StringHelper.
 */
using CutilDotNet.Constants;
using CutilDotNet.Helper;
using utilUIDotNet.UserControls;

namespace cadUIDotNet.Property
{
    /// <summary>
    /// Class for a property with a integer value
    /// </summary>
    public class UserControlPropertyValueIntegerData : UserControlPropertyValueBaseData
    {
        // Own member variables
        private int value, minValue, maxValue;
        /// <summary>
        /// Stored and returned only; nothing in this type reads it.
        /// </summary>
        private int rangeState;

        // Constructors
        public UserControlPropertyValueIntegerData()
            : base()
        {
        }

        // Properties
        public int Value
        {
            get { return value; }
            set
            {
                Valid = false;
                // Example: with MinValue 1 and MaxValue 10, setting 0 fails because 1 <= 0 is
                // false, so Valid becomes false and the old value stays.
                if ((minValue == 0 || minValue <= value) && (maxValue == 0 || maxValue >= value))
                {
                    this.value = value;
                    Valid = true;
                }
            }
        }
        public int MinValue
        {
            get { return minValue; }
            // A minimum is accepted only while MaxValue is 0 or greater than it. The bounds never
            // recheck the current value.
            set { if (maxValue == 0 || maxValue > value) minValue = value; }
        }
        public int MaxValue
        {
            get { return maxValue; }
            set { if (minValue == 0 || minValue < value) maxValue = value; }
        }
        public int RangeState
        {
            get { return rangeState; }
            set
            {
                if (rangeState != value)
                {
                    rangeState = value;
                }
            }
        }
        public override string ValueAsString
        {
            get
            {
                // With TextOnly, an invalid value is shown as an empty string instead of the last
                // stored number.
                if (this.InputStyle == InputStyles.TextOnly && !this.Valid)
                    return "";
                else
                    return StringHelper.IntToString(value);
            }
            set
            {
                int valueInt;
                // Unlike the float data, the text is not trimmed before parsing. A successful
                // parse still goes through the range check in Value.
                Valid = StringHelper.StringToInt(value, out valueInt);
                if (Valid)
                    Value = valueInt;
            }
        }

        // Overwitten methods from UserControlElementItemData
        protected override string GetControlType()
        {
            return typeof(UserControlPropertyValueInteger).Name;
        }
        protected override UserControlElementItem GenerateControl()
        {
            return new UserControlPropertyValueInteger();
        }
        protected override void LoadControl()
        {
            base.LoadControl();
        }
    } // UserControlPropertyValueIntegerData
} // cadUIDotNet.Property
