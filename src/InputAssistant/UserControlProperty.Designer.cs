namespace cadUIDotNet.InputAssistant
{
    partial class UserControlProperty
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonIcon = new utilUIDotNet.Controls.ControlFlatButton();
            this.buttonCaption = new utilUIDotNet.Controls.ControlFlatButton();
            this.buttonLock = new utilUIDotNet.Controls.ControlFlatButton();
            this.textBoxValue = new utilUIDotNet.Controls.Basic.ControlTextBox();
            this.labelUnit = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonIcon
            // 
            this.buttonIcon.BackColor = System.Drawing.Color.FromArgb(218, 218, 218);
            this.buttonIcon.CheckedState = default(utilUIDotNet.Controls.ControlFlatButton.CheckedStates);
            this.buttonIcon.HorizontalOffset = 0;
            this.buttonIcon.Image = null;
            this.buttonIcon.Location = new System.Drawing.Point(0, 0);
            this.buttonIcon.Name = "buttonIcon";
            this.buttonIcon.Size = new System.Drawing.Size(20, 20);
            this.buttonIcon.Style = default(utilUIDotNet.Controls.ControlFlatButton.Styles);
            this.buttonIcon.TabIndex = 0;
            this.buttonIcon.TabStop = false;
            this.buttonIcon.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.buttonIcon.TooltipText = "";
            this.buttonIcon.TransparentColor = System.Drawing.Color.White;
            this.buttonIcon.Click += new System.EventHandler(this.buttonIcon_Click);
            // 
            // buttonCaption
            // 
            this.buttonCaption.BackColor = System.Drawing.SystemColors.Control;
            this.buttonCaption.CheckedState = default(utilUIDotNet.Controls.ControlFlatButton.CheckedStates);
            this.buttonCaption.HorizontalOffset = 0;
            this.buttonCaption.Image = null;
            this.buttonCaption.Location = new System.Drawing.Point(21, 0);
            this.buttonCaption.Name = "buttonCaption";
            this.buttonCaption.Size = new System.Drawing.Size(100, 20);
            this.buttonCaption.Style = default(utilUIDotNet.Controls.ControlFlatButton.Styles);
            this.buttonCaption.TabIndex = 1;
            this.buttonCaption.TabStop = false;
            this.buttonCaption.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.buttonCaption.TooltipText = "";
            this.buttonCaption.TransparentColor = System.Drawing.Color.White;
            this.buttonCaption.Click += new System.EventHandler(this.buttonCaption_Click);
            // 
            // buttonLock
            // 
            this.buttonLock.BackColor = System.Drawing.SystemColors.Control;
            this.buttonLock.CheckedState = default(utilUIDotNet.Controls.ControlFlatButton.CheckedStates);
            this.buttonLock.HorizontalOffset = 0;
            this.buttonLock.Image = null;
            this.buttonLock.Location = new System.Drawing.Point(251, 0);
            this.buttonLock.Name = "buttonLock";
            this.buttonLock.Size = new System.Drawing.Size(20, 20);
            this.buttonLock.Style = default(utilUIDotNet.Controls.ControlFlatButton.Styles);
            this.buttonLock.TabIndex = 4;
            this.buttonLock.TabStop = false;
            this.buttonLock.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.buttonLock.TooltipText = "";
            this.buttonLock.TransparentColor = System.Drawing.Color.White;
            this.buttonLock.Click += new System.EventHandler(this.buttonLock_Click);
            // 
            // textBoxValue
            // 
            this.textBoxValue.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxValue.EditableOnFocus = true;
            this.textBoxValue.Location = new System.Drawing.Point(121, 0);
            this.textBoxValue.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.Size = new System.Drawing.Size(100, 23);
            this.textBoxValue.TabIndex = 2;
            this.textBoxValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxValue.TooltipText = "";
            this.textBoxValue.WordWrap = false;
            this.textBoxValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxValue_KeyDown);
            this.textBoxValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxValue_KeyPress);
            this.textBoxValue.LostFocus += new System.EventHandler(this.textBoxValue_LostFocus);
            // 
            // labelUnit
            // 
            this.labelUnit.BackColor = System.Drawing.SystemColors.Control;
            this.labelUnit.Location = new System.Drawing.Point(221, 0);
            this.labelUnit.Margin = new System.Windows.Forms.Padding(0);
            this.labelUnit.Name = "labelUnit";
            this.labelUnit.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.labelUnit.Size = new System.Drawing.Size(30, 20);
            this.labelUnit.TabIndex = 3;
            // 
            // UserControlProperty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelUnit);
            this.Controls.Add(this.textBoxValue);
            this.Controls.Add(this.buttonCaption);
            this.Controls.Add(this.buttonLock);
            this.Controls.Add(this.buttonIcon);
            this.Name = "UserControlProperty";
            this.Size = new System.Drawing.Size(271, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private utilUIDotNet.Controls.ControlFlatButton buttonIcon;
        private utilUIDotNet.Controls.ControlFlatButton buttonCaption;
        private utilUIDotNet.Controls.ControlFlatButton buttonLock;
        private utilUIDotNet.Controls.Basic.ControlTextBox textBoxValue;
        private System.Windows.Forms.Label labelUnit;
    }
}
