/*
 * Holds a string property with an optional maximum Length, where 0 means unlimited. Writes that
 * are rejected set Valid to false and keep the old value.
 */
using System.Windows.Forms;
using utilUIDotNet.UserControls;

namespace cadUIDotNet.Property
{
    /// <summary>
    /// Type for a normal string property
    /// </summary>
    public class UserControlPropertyValueStringData : UserControlPropertyValueBaseData
    {
        // Own member variables
        private string value;
        private long length;

        // Constructors
        public UserControlPropertyValueStringData()
            : base()
        {
            this.length = 0;
            this.value = "";
        }
        public string Value
        {
            get { return value; }
            set
            {
                // Null is always rejected. Example: with Length 5, "abcdef" is rejected and "abc"
                // is stored, and an empty string is always accepted.
                this.Valid = ((value != null) && (this.Length == 0 || (this.Length > 0 && value.Length <= this.Length)));
                if (this.Valid)
                    this.value = value;
            }
        }
        public override string ValueAsString
        {
            get { return this.value; }
            // Text goes through Value, so the null and length checks apply here too.
            set { this.Value = value; }
        }
        /// <summary>
        /// Changing Length does not recheck the stored value.
        /// </summary>
        public long Length
        {
            get { return length; }
            set { length = value; }
        }
        // Overwitten methods from UserControlElementItemData
        protected override string GetControlType()
        {
            return typeof(UserControlPropertyValueString).Name;
        }
        protected override UserControlElementItem GenerateControl()
        {
            return new UserControlPropertyValueString();
        }
        protected override void LoadControl()
        {
            base.LoadControl();
        }
    } // UserControlPropertyValueStringData
} // cadUIDotNet.Property
