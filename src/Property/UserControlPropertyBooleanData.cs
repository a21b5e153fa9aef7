/*
 * Holds a boolean property as a plain field and creates a UserControlPropertyBoolean to show it.
 */
using System;

namespace cadUIDotNet.Property
{
    /// <summary>
    /// Type for a boolean property
    /// </summary>
    public class UserControlPropertyBooleanData : UserControlPropertyBaseData
    {
        // Own member variables
        private bool value;

        // Constructors
        public UserControlPropertyBooleanData()
            : base()
        {
        }

        // Properties
        public bool Value
        {
            get { return this.value; }
            // Setting the value does not repaint and does not raise ValueChanged.
            set { this.value = value; }
        }

        // Overwitten methods from UserControlElementItemData
        protected override string GetControlType()
        {
            // Returns the name of the same control type that GenerateControl creates.
            return typeof(UserControlPropertyBoolean).Name;
        }
        protected override utilUIDotNet.UserControls.UserControlElementItem GenerateControl()
        {
            return new UserControlPropertyBoolean();
        }
        protected override void LoadControl()
        {
            base.LoadControl();
        }
    } // UserControlPropertyBooleanData
} // cadUIDotNet.Property
