using System.Windows.Forms;

namespace cadUIDotNet.Property
{
    /// <summary>
    /// User control for a property with a integer value
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Unnötige Unterdrückung entfernen", Justification = "<Pending>")]
    public partial class UserControlPropertyValueInteger : UserControlPropertyValueBase
    {
        // Constructor
        public UserControlPropertyValueInteger()
        {
            // The designer setup gives the default size of 153 by 30.
            InitializeComponent();
        }

        /// <summary>
        /// All update handling is left to UserControlPropertyValueBase.
        /// </summary>
        protected override void UpdateControl(utilUIDotNet.UserControls.UserControlElementItem.UpdateControlArgs args)
        {
            base.UpdateControl(args);
        }
    } // UserControlPropertyValueInteger
} // cadUIDotNet.Property
