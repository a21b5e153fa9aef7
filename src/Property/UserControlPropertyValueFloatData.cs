/*
 * Holds a double property. Value accepts a number only within MinValue and MaxValue, where 0 means
 * no bound, and sets Valid accordingly. ValueAsString shows the value rounded to FloatingLength
 * decimals and reformats it when it has fewer than FillingZeros fraction digits. Assigned text is
 * trimmed, parsed and passed through Value.
 */
using CutilDotNet.Constants;
using CutilDotNet.Helper;
using System;
using utilUIDotNet.UserControls;

namespace cadUIDotNet.Property
{
    /// <summary>
    /// Class for a property with a float value
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Unnötige Unterdrückung entfernen", Justification = "<Pending>")]
    public class UserControlPropertyValueFloatData : UserControlPropertyValueBaseData
    {
        // Own member variables
        private double value, minValue, maxValue;
        /// <summary>
        /// Stored and returned only; nothing in this type reads it.
        /// </summary>
        private long rangeState;
        private int floatingLength;
        private int fillingZeros;

        // Constructors
        public UserControlPropertyValueFloatData() : base()
        {
            // The defaults are three decimals for rounding and at least one fraction digit for
            // padding.
            this.floatingLength = 3;
            this.fillingZeros = 1;
        }

        // Properties
        public double Value
        {
            get { return value; }
            set
            {
                this.Valid = false;
                // A bound of 0 means unbounded. Example: with MinValue 1 and MaxValue 10, setting
                // 12 makes Valid false and keeps the old value; setting 5 stores it and makes
                // Valid true.
                if ((minValue == 0 || minValue <= value) && (maxValue == 0 || maxValue >= value))
                {
                    this.value = value;
                    this.Valid = true;
                }
            }
        }
        public override string ValueAsString
        {
            get
            {
                if (this.InputStyle == InputStyles.TextOnly && !this.Valid)
                    return "";
                else
                {
                    // Math.Round with no mode rounds a midpoint to the even digit.
                    double round = Math.Round(value, floatingLength);
                    // We must use the 'DoubleToString' - Function and not 'value.ToString'
                    string output = StringHelper.DoubleToString(round, 0, -1);
                    // Example: a rounded value of 2 has no fraction part, so it is formatted again
                    // with FillingZeros in place of -1.
                    string[] splitted = output.Split(new string[] { StringHelper.GetDecimalSeparator() }, StringSplitOptions.None);
                    if (splitted.Length < 2 || splitted[1].Length < fillingZeros)
                        return StringHelper.DoubleToString(round, 0, fillingZeros);
                    else
                        return output;
                }
            }
            set
            {
                // If parsing fails, Valid becomes false and the old value stays. If parsing
                // succeeds, the range check in Value can still set Valid to false.
                double floatValue = 0;
                // A null string is passed to StringToDouble without trimming.
                if (value != null)
                    value = value.Trim();
                this.Valid = StringHelper.StringToDouble(value, out floatValue);
                if (this.Valid)
                    this.Value = floatValue;
            }
        }
        public double MinValue
        {
            get { return minValue; }
            // A minimum is accepted only while MaxValue is 0 or greater than it, and MaxValue has
            // the mirrored check. Example: MinValue 5 followed by MaxValue 3 leaves MaxValue
            // unchanged. Changing a bound does not recheck Value.
            set { if (maxValue == 0 || maxValue > value) minValue = value; }
        }
        public double MaxValue
        {
            get { return maxValue; }
            set { if (minValue == 0 || minValue < value) maxValue = value; }
        }
        public long RangeState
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
        public int FloatingLength
        {
            get { return floatingLength; }
            // Zero or negative lengths are ignored, and the previous length is kept.
            set { if (value > 0) floatingLength = value; }
        }
        public int FillingZeros
        {
            get { return fillingZeros; }
            set { fillingZeros = value; }
        }

        // Overwitten methods from UserControlElementItemData
        protected override string GetControlType()
        {
            return typeof(UserControlPropertyValueFloat).Name;
        }
        protected override UserControlElementItem GenerateControl()
        {
            return new UserControlPropertyValueFloat();
        }
        protected override void LoadControl()
        {
            base.LoadControl();
        }
    } // UserControlPropertyValueFloatData
} // cadUIDotNet.Property
