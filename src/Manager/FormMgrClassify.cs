/*
 * Builds a form whose client area is filled by a panel holding one classification element tree,
 * registers that tree with the base form, and exposes it through Tree.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CutilDotNet;
using CutilDotNet.Util;

using utilUIDotNet.Controls;
using utilUIDotNet.UserControls;
using static utilUIDotNet.utilUI;

namespace cadUIDotNet.Manager
{
    public class FormMgrClassify : FormMgrBase
    {
        private System.ComponentModel.IContainer components;
        private ControlPanel controlPanelClassify;
        private UserControlElementTreeMgrClassify userControlElementTreeMgrClassify;

        public FormMgrClassify()
            : base()
        {
            InitializeComponent();

            // Registration has to follow InitializeComponent, because the tree control is only
            // created there; before that call the field is still null.
            this.AddElement(userControlElementTreeMgrClassify);
        }

        public utilUIDotNet.UserControls.UserControlElementTree Tree
        {
            get { return userControlElementTreeMgrClassify; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.controlPanelClassify = new utilUIDotNet.Controls.ControlPanel();
            this.userControlElementTreeMgrClassify = new cadUIDotNet.Manager.UserControlElementTreeMgrClassify();
            this.controlPanelClassify.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlPanelClassify
            // 
            this.controlPanelClassify.BorderColor = System.Drawing.Color.Empty;
            this.controlPanelClassify.BorderStyle = utilUIDotNet.Controls.BorderStyle.None;
            this.controlPanelClassify.Controls.Add(this.userControlElementTreeMgrClassify);
            this.controlPanelClassify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlPanelClassify.Location = new System.Drawing.Point(0, 25);
            this.controlPanelClassify.Name = "controlPanelClassify";
            this.controlPanelClassify.Size = new System.Drawing.Size(287, 341);
            this.controlPanelClassify.TabIndex = 3;
            // 
            // userControlElementTreeMgrClassify
            // 
            this.userControlElementTreeMgrClassify.AllowDrop = true;
            this.userControlElementTreeMgrClassify.AutoHeight = false;
            this.userControlElementTreeMgrClassify.BackColor = System.Drawing.Color.White;
            this.userControlElementTreeMgrClassify.ContextMenuStripCount = 2;
            this.userControlElementTreeMgrClassify.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userControlElementTreeMgrClassify.EnabledTree = false;
            this.userControlElementTreeMgrClassify.ExtendStateClosedArrowImageIndex = 0;
            this.userControlElementTreeMgrClassify.ExtendStateOpenArrowImageIndex = 0;
            this.userControlElementTreeMgrClassify.Font = new System.Drawing.Font("Arial", 8F);
            this.userControlElementTreeMgrClassify.LevelShifting = 16;
            this.userControlElementTreeMgrClassify.Location = new System.Drawing.Point(0, 0);
            this.userControlElementTreeMgrClassify.MultiSelect = false;
            this.userControlElementTreeMgrClassify.Name = "userControlElementTreeMgrClassify";
            this.userControlElementTreeMgrClassify.Size = new System.Drawing.Size(287, 341);
            this.userControlElementTreeMgrClassify.TabIndex = 4;
            this.userControlElementTreeMgrClassify.Updating = false;
            this.userControlElementTreeMgrClassify.Version = ((uint)(0u));
            // 
            // FormMgrClassify
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(287, 366);
            this.Controls.Add(this.controlPanelClassify);
            this.Name = "FormMgrClassify";
            this.Text = "FormMgrClassify";
            this.Controls.SetChildIndex(this.controlPanelClassify, 0);
            this.controlPanelClassify.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
