using System.ComponentModel;

namespace cadUIDotNet.Property
{
    /// <summary>
    /// User control for a property with a text value; the data's Length rule decides what is taken.
    /// </summary>
    [ToolboxItem(false)]
    public class UserControlPropertyValueString : UserControlPropertyValueBase
    {
        // Constructor
        public UserControlPropertyValueString()
            : base()
        {
        }
    } // UserControlPropertyValueString
} // cadUIDotNet.Property
