/*
 * Shows an option item as drawn text and, for editing, puts a hidden combo box over it. The
 * editing flag decides which one the user sees: OnPaint draws the text only outside an edit,
 * BeginEdit loads the data's selection into the combo box, shows it and focuses it, and EndEdit
 * hides it again and writes the result back to the data. UpdateControl refills the list from the
 * data and keeps the combo box full width and centred vertically. An edit ends on Return, on
 * leaving the combo box or after a pick from the list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using utilUIDotNet.UserControls;
using static utilUIDotNet.utilUI;

namespace cadUIDotNet.Property
{
    /// <summary>
    /// User control for an option property: shows the chosen option and, while the item is edited, a
    /// combo box over the option list.
    /// </summary>
    [ToolboxItem(false)]
    public class UserControlPropertyOption : UserControlPropertyBase
    {
        /// <summary>
        /// True from BeginEdit until EndEdit; it keeps both from running twice and stops OnPaint
        /// drawing the text under the combo box.
        /// </summary>
        private bool editing;
        private ComboBox comboBoxPropertyOption;

        // Constructor
        public UserControlPropertyOption(ComboBoxStyle dropDownStyle)
            : base()
        {
            this.editing = false;
            this.comboBoxPropertyOption = new ComboBox();
            // With DropDownList only list entries can be chosen; other styles also take typed
            // text, which EndEdit looks up in the option list.
            this.comboBoxPropertyOption.DropDownStyle = dropDownStyle;
            this.comboBoxPropertyOption.Visible = false;
            // Runs after the pick is complete, when the combo box shows the picked text.
            this.comboBoxPropertyOption.SelectionChangeCommitted += (sender, e) => BeginInvoke(new Action(EndEdit));
            this.comboBoxPropertyOption.KeyDown += new KeyEventHandler(this.ComboBoxPropertyOption_KeyDown);
            this.comboBoxPropertyOption.Leave += new EventHandler(this.ComboBoxPropertyOption_Leave);
            this.Controls.Add(this.comboBoxPropertyOption);
            this.Click += new EventHandler(this.UserControlPropertyOption_Click);
        }

        private void UpdateControl(UserControlPropertyOptionData optionData, UserControlElementItem.UpdateControlArgs args)
        {
            // A locked item disables the control; the property is only set when it differs or a
            // new item is bound.
            if (args.DataItemChanged || base.Enabled != !optionData.Locked)
                base.Enabled = !optionData.Locked;
            // The list is filled again when the data's options changed
            if (args.DataItemChanged || this.comboBoxPropertyOption.Items.Count != optionData.OptionCount || optionData.OptionChanged)
            {
                // The list is cleared first so entries do not pile up; OptionChanged is reset so
                // the next update refills only after the count or the data's options change again.
                this.comboBoxPropertyOption.Items.Clear();
                this.comboBoxPropertyOption.Items.AddRange(optionData.propertyOptionList.ToArray());
                optionData.OptionChanged = false;
            }
            this.comboBoxPropertyOption.Font = optionData.Font;
            // Only location and width are set, so the combo box keeps its own height: with a
            // client height of 24 and a combo box height of 21, its top is at 1.
            this.comboBoxPropertyOption.SetBounds(0, (ClientSize.Height - this.comboBoxPropertyOption.Height) / 2, ClientSize.Width, 0, BoundsSpecified.Location | BoundsSpecified.Width);
            Invalidate();
        }

        // Overwitten methods from UserControlElementItem
        protected override void UpdateControl(UserControlElementItem.UpdateControlArgs args)
        {
            base.UpdateControl(args);
            if (args.ItemData != null && args.ItemData is UserControlPropertyOptionData)
                this.UpdateControl((UserControlPropertyOptionData)args.ItemData, args);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!editing && this.ItemData != null && this.ItemData is UserControlPropertyOptionData)
            {
                UserControlPropertyOptionData optionData = (UserControlPropertyOptionData)this.ItemData;
                SetFontBrush(optionData.FontColor);
                e.Graphics.DrawString(optionData.Text, optionData.Font, FontBrush, new Rectangle(2, 0, ClientSize.Width - 2, ClientSize.Height), Fonts.Formats.NoWrapNoLimitAndLineCentered);
            }
        }

        //****** Editing ***********
        // ************************
        private void BeginEdit(bool dropDown)
        {
            if (!editing && this.ItemData != null && this.ItemData is UserControlPropertyOptionData)
            {
                UserControlPropertyOptionData optionData = (UserControlPropertyOptionData)this.ItemData;
                editing = true;
                // Any negative index becomes -1, which the combo box accepts as no selection;
                // lower values would make the setter throw.
                this.comboBoxPropertyOption.SelectedIndex = Math.Max(-1, optionData.SelectedIndex);
                if (optionData.SelectedIndex < 0 && this.comboBoxPropertyOption.DropDownStyle != ComboBoxStyle.DropDownList)
                    this.comboBoxPropertyOption.Text = optionData.Text;
                this.comboBoxPropertyOption.Visible = true;
                this.comboBoxPropertyOption.Focus();
                Invalidate();
            }
            // This is outside the first block, so a click on a control that is already editing
            // still opens the list.
            if (editing && dropDown)
                this.comboBoxPropertyOption.DroppedDown = true;
        }

        /// <summary>
        /// Commits the chosen entry as SelectedIndex, text that is not in the list as Text, and
        /// raises ValueChanged when the option changed.
        /// </summary>
        public void EndEdit()
        {
            if (editing)
            {
                // Cleared first: hiding the focused combo box ends the edit again through Leave.
                editing = false;
                this.comboBoxPropertyOption.DroppedDown = false;
                this.comboBoxPropertyOption.Visible = false;
                if (this.ItemData != null && this.ItemData is UserControlPropertyOptionData)
                {
                    UserControlPropertyOptionData optionData = (UserControlPropertyOptionData)this.ItemData;
                    int oldIndex = optionData.SelectedIndex;
                    string oldText = optionData.Text;
                    int index = this.comboBoxPropertyOption.SelectedIndex;
                    // For editable styles the typed text decides: with options A and B, typed B
                    // gives index 1 and is stored as SelectedIndex, while typed C gives -1 and is
                    // stored as Text.
                    if (this.comboBoxPropertyOption.DropDownStyle != ComboBoxStyle.DropDownList)
                        index = optionData.propertyOptionList.IndexOf(this.comboBoxPropertyOption.Text);
                    if (index >= 0)
                        optionData.SelectedIndex = index;
                    else
                        optionData.Text = this.comboBoxPropertyOption.Text;
                    // Listeners hear only of a real change; an edit left with the old value raises
                    // nothing.
                    if (optionData.SelectedIndex != oldIndex || optionData.Text != oldText)
                        optionData.NotifyValueChanged();
                }
                Invalidate();
            }
        }

        protected override void ProtectedActivateItem()
        {
            // A click has opened the list already; taking the focus back would close it.
            if (!editing)
            {
                base.ProtectedActivateItem();
                BeginEdit(false);
            }
        }

        // A click opens the list
        private void UserControlPropertyOption_Click(object sender, EventArgs e)
        {
            BeginEdit(true);
        }

        private void ComboBoxPropertyOption_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Suppressing the key press keeps the Return from going on to the combo box once
                // the edit is ended.
                e.SuppressKeyPress = true;
                EndEdit();
            }
        }

        private void ComboBoxPropertyOption_Leave(object sender, EventArgs e)
        {
            EndEdit();
        }
    } // UserControlPropertyOption
} // cadUIDotNet.Property
