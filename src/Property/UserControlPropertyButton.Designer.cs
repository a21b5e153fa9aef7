using CutilDotNet.Helper;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using utilUIDotNet.UserControls;
using static utilUIDotNet.utilUI;

namespace cadUIDotNet.Property
{
    public partial class UserControlPropertyButton : UserControlPropertyBase
    {
     

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds any.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Must run, because UserControlPropertyBase disposes the font brush there.
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UserControlPropertyButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "UserControlPropertyButton";
            this.Size = new System.Drawing.Size(152, 40);
            this.DoubleClick += new System.EventHandler(this.UserControlPropertyButton_DoubleClick);
            this.MouseLeave += new System.EventHandler(this.UserControlPropertyButton_MouseLeave);
            this.Click += new System.EventHandler(this.UserControlPropertyButton_Click);
            this.Leave += new System.EventHandler(this.UserControlPropertyButton_Leave);
            this.Enter += new System.EventHandler(this.UserControlPropertyButton_Enter);
            this.MouseEnter += new System.EventHandler(this.UserControlPropertyButton_MouseEnter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UserControlPropertyButton_KeyDown);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
