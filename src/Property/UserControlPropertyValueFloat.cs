using System.Windows.Forms;

namespace cadUIDotNet.Property
{
    /// <summary>
    /// User control for a property with a float value
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Unnötige Unterdrückung entfernen", Justification = "<Pending>")]
    public partial class UserControlPropertyValueFloat : UserControlPropertyValueBase
    {
        // Constructor
        public UserControlPropertyValueFloat()
        {
            // The designer setup gives the default size of 156 by 30.
            InitializeComponent();
        }

        /// <summary>
        /// Update handling is left entirely to UserControlPropertyValueBase.
        /// </summary>
        protected override void UpdateControl(utilUIDotNet.UserControls.UserControlElementItem.UpdateControlArgs args)
        {
            base.UpdateControl(args);
        }
    } // UserControlPropertyValueFloat
} // cadUIDotNet.Property
