using System.Windows.Forms;

namespace cadUIDotNet.Property
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079:Unnötige Unterdrückung entfernen", Justification = "<Pending>")]
    partial  class UserControlPropertyValueInteger
     {
        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
     {
            this.SuspendLayout();
            // 
            // UserControlPropertyValueInteger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UserControlPropertyValueInteger";
            this.Size = new System.Drawing.Size(153, 30);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    } // public partial class UserControlPropertyValueInteger : UserControlPropertyValueBase
} // cadUIDotNet.Property
