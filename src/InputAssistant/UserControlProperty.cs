/*
 * A single input row of a property panel shows, left to right, a mode icon, a mode caption, a
 * value text box, a unit label and a lock toggle. Callers register property modes, then set the
 * value through RealValue, its unit, its decimal places and an optional delta. UpdateTextBoxValue
 * turns the stored number into display text, and UpdateValue parses the typed text back into the
 * number when the box loses focus. Both apply the same relative/absolute delta and angle-unit
 * rules in opposite directions, so the two must be changed together. UpdateWidthsByFont sizes the
 * children and UpdateSize then lays them out, in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using utilUIDotNet;
using utilUIDotNet.UserControls;

using CutilDotNet.Helper;
using CutilDotNet.Log;
using CutilDotNet.Translation;

using Controls = utilUIDotNet.Controls;
using UserControl = System.Windows.Forms.UserControl;

namespace cadUIDotNet.InputAssistant
{
    [ToolboxItem(false)]
    public partial class UserControlProperty : UserControlBase
    {
        //
        // Event Handling

        public delegate void EventHandlerTextBoxValueKeyDown(object sender, KeyEventArgs e);
        /// <summary>
        /// Key events from the inner text box are raised again with this control as the sender, so
        /// subscribers never see the child control.
        /// </summary>
        public event    EventHandlerTextBoxValueKeyDown
                TextBoxValueKeyDown;

        /// <summary>
        /// Raised only for keys that textBoxValue_KeyPress does not consume itself; 'l' and tab are
        /// never forwarded.
        /// </summary>
        public delegate void EventHandlerTextBoxValueKeyPress(object sender, KeyPressEventArgs e);
        public event    EventHandlerTextBoxValueKeyPress
                TextBoxValueKeyPress;

        /// <summary>
        /// Raised after the typed text has been parsed into RealValue and redisplayed, so handlers
        /// read the committed value.
        /// </summary>
        public delegate void EventHandlerTextBoxValueLostFocus(object sender, EventArgs e);
        public event    EventHandlerTextBoxValueLostFocus
                TextBoxValueLostFocus;

        /// <summary>
        /// Raised after Locked has already been toggled, so handlers see the new lock state.
        /// </summary>
        public delegate void EventHandlerButtonLockedClick(object sender, EventArgs e);
        public event    EventHandlerButtonLockedClick
                ButtonLockedClick;

        /// <summary>
        /// When subscribed, this replaces the built-in number parsing in UpdateValue. With several
        /// subscribers, only the value returned by the last one is used.
        /// </summary>
        public delegate double EventHandlerCalculate(string text);
        public event    EventHandlerCalculate
                Calculate;

        //
        // Data Members

        private utilUIDotNet.Util.ResourceImageList resImageList;

        /// <summary>
        /// Index into propModeDataList. Values at or past its end show an empty caption and no
        /// icon.
        /// </summary>
        private int propMode;
        private int dfltPropMode;

        /// <summary>
        /// One entry per registered mode, in the order they were added. SwitchPropertyMode cycles
        /// through them by index.
        /// </summary>
        private List<PropertyModeData> propModeDataList;

        private bool isActive;
        private bool isLocked;
        private bool showLocked;
        private bool showCaption;

        /// <summary>
        /// Image-list indices of the lock icons. A value of -1 is treated as no image by
        /// SetLockedImage and UpdateSize.
        /// </summary>
        private int imgLocked;
        private int imgUnlocked;

        private bool isAngle;

        /// <summary>
        /// Stored value. Angles are held in radians whatever unit is shown, and relative/absolute
        /// properties are held without rValDelta.
        /// </summary>
        private double rVal;
        /// <summary>
        /// Offset added for display and subtracted on parsing when a relative/absolute property is
        /// in mode 1.
        /// </summary>
        private double rValDelta;
        private int rValDecPlaces;
        private UnitDisplayType unitDisplay;
        /// <summary>
        /// Raw text and selection captured on focus loss, before reformatting, so that
        /// RestoreEditing can put back exactly what the user had typed.
        /// </summary>
        private string valueBeforeLostFocus;
        private int selStartBeforeLostFocus, selLenBeforeLostFocus;

        /// <summary>
        /// Set by typing and by SetText with a cursor. Cleared only by callers through
        /// ValueModified.
        /// </summary>
        private bool valMod;

        //
        // Properties

        public int PropertyMode
        {
            get { return propMode; }
            set
            {
                // Refreshing happens only on a real change. The text is rebuilt because mode 1 on
                // relative/absolute properties changes the displayed number.
                if (propMode != value)
                {
                    propMode = value;

                    ActivatePropertyMode();

                    UpdateTextBoxValue();
                }
            }
        }

        public int DefaultPropertyMode
        {
            get { return dfltPropMode; }
            set { dfltPropMode = value; }
        }

        public bool Active
        {
            get { return isActive; }
            set { isActive = value; }
        }

        public bool IsAngle
        {
            get { return isAngle; }
            set { isAngle = value; }
        }

        /// <summary>
        /// Editable maps onto TabStop and the text box's ReadOnly flag, and the getter reports
        /// TabStop.
        /// </summary>
        public bool Editable
        {
            get { return TabStop; }
            set
            {
                TabStop = value;

                textBoxValue.ReadOnly = !value;
            }
        }

        public bool Locked
        {
            get { return isLocked; }
            set
            {
                // The lock icon is swapped only when the state actually changes. The lock event is
                // not raised here, only from the button click.
                if (isLocked != value)
                {
                    isLocked = value;
                    SetLockedImage();
                }
            }
        }

        public bool ShowLocked
        {
            get { return showLocked; }
            set
            {
                if(showLocked != value)
                {
                    showLocked = value;
                    buttonLock.Visible = value;
                    // Hiding the lock button shrinks the control, because UpdateSize ends the
                    // width at the unit label instead.
                    UpdateSize();
                }
            }
        }

        public bool ShowCaption
        {
            get { return showCaption; }
            set
            {
                if (showCaption != value)
                {
                    showCaption = value;
                    buttonCaption.Visible = value;
                    // With the caption hidden, UpdateSize moves the text box into the caption's
                    // slot.
                    UpdateSize();
                }
            }
        }

        new public Font Font
        {
            get => base.Font;
            set
            {
                // Only a different font is pushed to the children. After that, the widths are
                // measured again before the layout is rebuilt.
                if (!base.Font.Equals(value))
                {
                    base.Font = value;
                    
                    textBoxValue.Font = value;
                    buttonCaption.Font = value;
                    labelUnit.Font = value;

                    UpdateWidthsByFont();
                    UpdateSize();
                }
            }
        }

        public string StringValue
        {
            get { return textBoxValue.Text; }
            set { textBoxValue.Text = value; }
        }

        public double RealValue
        {
            get { return rVal; }
            set
            {
                // An equal value still refreshes an empty box, so the first assignment of 0.0,
                // which matches the initial value, is shown anyway.
                if (rVal != value)
                {
                    rVal = value;

                    UpdateTextBoxValue();
                }
                else if (string.IsNullOrEmpty(textBoxValue.Text))
                {
                    UpdateTextBoxValue();
                }
            }
        }

        public double RealValueDelta
        {
            get { return rValDelta; }
            set { rValDelta = value; }
        }

        /// <summary>
        /// The unit string is kept in the label's Name, while its Text holds what is shown. "deg"
        /// shows as "°", "rad" and "gon" show nothing, and any other unit is shown as given.
        /// UpdateValue and UpdateTextBoxValue compare against this Name.
        /// </summary>
        public string RealValueUnit
        {
            get { return this.labelUnit.Name; }
            set
            {
                if (labelUnit.Name != value)
                {
                    labelUnit.Name = value;
                    if (RealValueUnit == "deg")
                    {
                        labelUnit.Text = "°";
                    }
                    else if (RealValueUnit == "rad" || RealValueUnit == "gon")
                    {
                        labelUnit.Text = "";
                    }
                    else
                    {
                        labelUnit.Text = RealValueUnit;
                    }

                    UpdateSize();
                    UpdateTextBoxValue();
                }
            }
        }

        /// <summary>
        /// A changed decimal count alters the widest sample number, so the widths, the layout and
        /// the text are all rebuilt.
        /// </summary>
        public int DecPlaces
        {
            get { return rValDecPlaces; }
            set
            {
                if (rValDecPlaces != value)
                {
                    rValDecPlaces = value;

                    UpdateWidthsByFont();
                    UpdateSize();
                    UpdateTextBoxValue();
                }
            }
        }

        public UnitDisplayType UnitDisplay
        {
            get { return unitDisplay; }
            set
            {
                // OnLabel shows the unit label. Any other choice hides it, and InTextBox appends
                // the unit text to the value text instead.
                if (unitDisplay != value)
                {
                    unitDisplay = value;

                    if (value == UnitDisplayType.OnLabel)
                    {
                        labelUnit.Visible = true;
                    }
                    else
                    {
                        labelUnit.Visible = false;
                    }

                    UpdateSize();
                    UpdateTextBoxValue();
                }
            }
        }

        public bool ValueModified
        {
            get { return valMod; }
            set { valMod = value; }
        }

        /// <summary>
        /// Only controls named x, y, z or bottomtop get the relative/absolute delta handling in
        /// UpdateValue and UpdateTextBoxValue.
        /// </summary>
        public bool HasRelAbsModes
        {
            get
            {
                return (Name == "x"
                     || Name == "y"
                     || Name == "z" 
                     || Name == "bottomtop");
            }
        }

        public bool ValueFocused
        {
            get
            {
                return this.textBoxValue.Focused;
            }
        }

        //
        // Construction and Destruction

        public UserControlProperty()
        {
            // Double buffering is enabled before the children are created, to reduce flicker while
            // the row repaints.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint
                        | ControlStyles.OptimizedDoubleBuffer
                        | ControlStyles.DoubleBuffer,
                          true);

            // The child controls must exist before any of the setup below touches them.
            this.InitializeComponent(); 
           

            buttonCaption.TextAlign = HorizontalAlignment.Left;
            buttonCaption.HorizontalOffset = 1;

            resImageList = utilUI.ResourceImageList;
            dfltPropMode = 0;
            propMode = dfltPropMode;
            propModeDataList = new List<PropertyModeData>();
            isActive = true;
            isLocked = false;
            showLocked = true;
            showCaption = true;
            isAngle = false;
            // Both lock images are registered at DPI-scaled 11 by 11 pixels, the same size as the
            // mode icons added in AddPropertyMode.
            imgLocked = resImageList.AddResource(
                    "property_icons_locked_",
                    utilUI.DpiScale.ScaledValue(11),
                    utilUI.DpiScale.ScaledValue(11),
                    utilUI.Colors.TransparencyImage
                );
            imgUnlocked = resImageList.AddResource(
                    "property_icons_unlocked_",
                    utilUI.DpiScale.ScaledValue(11),
                    utilUI.DpiScale.ScaledValue(11),
                    utilUI.Colors.TransparencyImage
                );
            rVal = 0.0;
            rValDelta = 0.0;
            rValDecPlaces = 2;
            unitDisplay = UnitDisplayType.OnLabel;
            valueBeforeLostFocus = "";
            selStartBeforeLostFocus = 0;
            selLenBeforeLostFocus = 0;
            valMod = false;

            // The unit starts empty, so UpdateValue and UpdateTextBoxValue apply no deg/gon
            // conversion until RealValueUnit is set.
            labelUnit.Name = "";
            labelUnit.Text = "";
            labelUnit.Visible = true;

            // The field is set directly above, but Editable goes through the setter so that
            // TabStop and ReadOnly start out false.
            Editable = false;

            textBoxValue.BorderStyle = BorderStyle.None;

            SetLockedImage();

            // Mode switching by clicking stays disabled until a caller calls
            // EnablePropertyModes(true).
            EnablePropertyModes(false);

            // Widths are measured first, because UpdateSize positions each child from the widths
            // of the ones to its left.
            UpdateWidthsByFont();
            UpdateSize();
        }

        /// <summary>
        /// Only the lock state is cleared. The value, the modes and the modified flag are kept.
        /// </summary>
        public void Reset()
        {
            Locked = false;
        }

        //
        // Methods

        public void SetLockedImage()
        {
            // The image matching the current lock state is used, and the button is left without an
            // image when that image's index is -1.
            if (isLocked && imgLocked != -1)
            {
                buttonLock.Image = resImageList[imgLocked];
            }
            else if (!isLocked && imgUnlocked != -1)
            {
                buttonLock.Image = resImageList[imgUnlocked];
            }
            else
            {
                buttonLock.Image = null;
            }
        }

        public void FocusValue()
        {
            textBoxValue.Focus();
        }


        /// <summary>
        /// The saved values are copied into locals before Focus, so that a handler run by the focus
        /// change cannot replace them before they are applied.
        /// </summary>
        public new void RestoreEditing()
        {
            string text = valueBeforeLostFocus;
            int selStart = selStartBeforeLostFocus;
            int selLen = selLenBeforeLostFocus;

            textBoxValue.Focus();
            textBoxValue.Text = text;
            textBoxValue.Select(selStart, selLen);
        }

        /// <summary>
        /// With setCursor, the box is focused and marked as modified before the text is set, and
        /// the caret then goes to the end of the new text. Without it, only the text changes.
        /// </summary>
        public void SetText(string propText, bool setCursor)
        {
            if (setCursor)
            {
                FocusValue();
                valMod = true;
            }

            StringValue = propText;

            if (setCursor)
            {
                textBoxValue.Select(textBoxValue.Text.Length, 0);
            }
        }


        public void ResetPropertyMode()
        {
            PropertyMode = dfltPropMode;
        }

        /// <summary>
        /// A null or empty icon name stores index -1, meaning the mode has a caption only. Adding a
        /// mode refreshes the current mode, so the first mode added shows at once when propMode is
        /// 0.
        /// </summary>
        public void AddPropertyMode(string strIcon, string strCaption)
        {
            int iconIndex = -1;

            if (!String.IsNullOrEmpty(strIcon))
            {
                iconIndex = resImageList.AddResource(
                                strIcon,
                                utilUI.DpiScale.ScaledValue(11),
                                utilUI.DpiScale.ScaledValue(11),
                                utilUI.Colors.TransparencyImage
                            );
            }
            propModeDataList.Add(new PropertyModeData(iconIndex, strCaption));

            ActivatePropertyMode();
        }

        /// <summary>
        /// Only the first mode with that caption is removed, and the loop stops once it is found.
        /// propMode is not adjusted, so the shown mode may shift to the next entry or go blank.
        /// </summary>
        public void DelPropertyMode(string strCaption)
        {
            int iIndex = -1;

            for (int i = 0; iIndex == -1 && i < propModeDataList.Count; i++)
            {
                if (propModeDataList[i].Caption == strCaption)
                {
                    iIndex = i;
                }
            }
            if (iIndex != -1)
            {
                propModeDataList.Remove(propModeDataList[iIndex]);
                ActivatePropertyMode();
            }
        }

        public void ClearPropertyModes()
        {
            propModeDataList.Clear();
            ActivatePropertyMode();
        }

        /// <summary>
        /// This sets only the icon and caption, and it does not redisplay the value. The
        /// PropertyMode setter calls UpdateTextBoxValue after it.
        /// </summary>
        public void ActivatePropertyMode()
        {
            if (propMode < propModeDataList.Count)
            {
                int iconIndex = propModeDataList[propMode].IconIndex;
                if (iconIndex != -1)
                {
                    buttonIcon.Image = resImageList[iconIndex];
                }
                else
                {
                    buttonIcon.Image = null;
                }

                buttonCaption.Text = propModeDataList[propMode].Caption;
            }
            else
            {
                buttonIcon.Image = null;
                buttonCaption.Text = "";
            }
        }

        public void EnablePropertyModes(bool enabled)
        {
            buttonIcon.Enabled = enabled;
            buttonCaption.Enabled = enabled;
        }

        /// <summary>
        /// Advances to the next mode and wraps past the last one. For example, with 3 modes, 2 goes
        /// to 0, and with no modes the result is 0.
        /// </summary>
        public void SwitchPropertyMode()
        {
            int newPropMode = PropertyMode + 1;

            if (newPropMode >= propModeDataList.Count)
            {
                newPropMode = 0;
            }
            PropertyMode = newPropMode;
        }



        //
        // Event Handling

        private void buttonIcon_Click(object sender, EventArgs e)
        {
            SwitchPropertyMode();
            FocusValue();
        }

        private void buttonCaption_Click(object sender, EventArgs e)
        {
            SwitchPropertyMode();
            FocusValue();
        }

        private void buttonLock_Click(object sender, EventArgs e)
        {
            Locked = !Locked;

            FocusValue();

            ButtonLockedClick?.Invoke(this, e);
        }

        private void textBoxValue_KeyDown(object sender, KeyEventArgs e)
        {
            TextBoxValueKeyDown?.Invoke(this, e);
        }

        private void textBoxValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A lowercase 'l' is taken as the lock shortcut and never reaches the text. A tab is
            // swallowed as well, so neither one counts as a modification.
            if (e.KeyChar == 'l') // Locked
            {
                buttonLock_Click(buttonLock, new EventArgs());

                e.Handled = true;
            }
            else if (e.KeyChar == '\t') // Tabulator
            {
                e.Handled = true;
            }
            else
            {
                TextBoxValueKeyPress?.Invoke(this, e);
            }

            // Subscribers of TextBoxValueKeyPress may set Handled to stop the key, in which case
            // the value is not marked as modified.
            if (!e.Handled)
            {
                valMod = true;
            }
        }

        private void textBoxValue_LostFocus(object sender, EventArgs e)
        {
            // The raw input is saved before UpdateTextBoxValue reformats it, for RestoreEditing to
            // use later.
            valueBeforeLostFocus = textBoxValue.Text;
            selStartBeforeLostFocus = textBoxValue.SelectionStart;
            selLenBeforeLostFocus = textBoxValue.SelectionLength;

            // The text is parsed into rVal first and then rewritten from rVal, so the box always
            // shows the normalised value, for example typed "3.14159" shown as "3.14" with 2
            // decimal places.
            UpdateValue();
            UpdateTextBoxValue();

            TextBoxValueLostFocus?.Invoke(this, e);
        }

        //
        // UpdateMethods

        public void UpdateWidthsByFont()
        {
            using (Graphics grfx = this.CreateGraphics())
            {
                // A translated sample caption is measured as the widest expected caption, and the
                // caption button width is its ceiling plus the horizontal offset.
                string longestCaption = TrtMsg.Get(TrtMsg.Group.DIALOG, 10022, "X-Koord (abs)m");
                float CaptionWidth = grfx.MeasureString(longestCaption, buttonCaption.Font).Width;
                buttonCaption.Width = buttonCaption.HorizontalOffset + (int)Math.Ceiling(CaptionWidth);

                // The value box is sized to hold -9999.99 formatted with at least 2 decimals, for
                // example "-9999.9900" when DecPlaces is 4.
                string maxNumber = StringHelper.DoubleToString(-9999.99, 0, Math.Max(rValDecPlaces, 2));
                float valueWidth = grfx.MeasureString(maxNumber, textBoxValue.Font).Width;
                textBoxValue.Width = (int)Math.Ceiling(valueWidth) 
                                   + textBoxValue.Padding.Horizontal;               

                // The label is sized to fit "°" plus padding, whatever unit is actually shown.
                float unitWidth = grfx.MeasureString("°", labelUnit.Font).Width;
                labelUnit.Width = (int)Math.Ceiling(unitWidth)
                                + labelUnit.Padding.Horizontal;                       
            }
        }

        private void UpdateSize()
        {
            // This guards against calls made before InitializeComponent has created the child
            // controls.
            if (buttonCaption != null && buttonIcon != null)
            {
                // The row height starts at the caption text height plus 2 and grows to fit the
                // current mode icon or the lock image, each plus 2.
                int height = buttonCaption.TextHeight + 2;

                if (propMode < propModeDataList.Count)
                {
                    int iconIndex = propModeDataList[propMode].IconIndex;

                    if (iconIndex != -1)
                    {
                        // The icon button width follows the current mode's image plus 4. It keeps
                        // its previous width when that mode has no icon.
                        buttonIcon.Width = resImageList[iconIndex].Width + 4;

                        if (resImageList[iconIndex].Height + 2 > height)
                        {
                            height = resImageList[iconIndex].Height + 2;
                        }
                    }
                }

                if (imgLocked != -1)
                {
                    buttonLock.Width = resImageList[imgLocked].Width + 4;

                    if (resImageList[imgLocked].Height + 2 > height)
                    {
                        height = resImageList[imgLocked].Height + 2;
                    }
                }

                buttonIcon.Left = 0;
                buttonCaption.Left = buttonIcon.Right + 1;
                // A hidden caption keeps its Left, so placing the text box there closes the gap it
                // leaves.
                textBoxValue.Left = ShowCaption ? buttonCaption.Right : buttonCaption.Left;
                labelUnit.Left = textBoxValue.Right;
                buttonLock.Left = UnitDisplay == UnitDisplayType.OnLabel ? labelUnit.Right : textBoxValue.Right;

                buttonIcon.Height = height;
                buttonCaption.Height = height;
                textBoxValue.Height = height;
                labelUnit.Height = height;
                buttonLock.Height = height;

                // The control ends at the lock button when it is shown, and otherwise at the unit
                // label's right edge.
                Size = new Size(ShowLocked ? buttonLock.Right : labelUnit.Right,
                                height);
            }
        }

        /// <summary>
        /// This is the inverse of UpdateTextBoxValue. For example, with delta 10 in mode 1, a typed
        /// "15" stores 5, and 100 gon stores π/2.
        /// </summary>
        public void UpdateValue()
        {
            if (Calculate != null)
            {
                // The custom calculator takes precedence, and the built-in parser is used only
                // when no handler is attached.
                rVal = Calculate(textBoxValue.Text);
            }
            else
            {
                StringHelper.StringToDoubleTol(textBoxValue.Text, out rVal);
            }

            // correct for relabsmode, if values are given as absolute

            if (HasRelAbsModes)
            {
                // Mode 1 is the mode in which the display shows absolute values, so the delta is
                // removed again to store the relative value.
                if (PropertyMode == 1)
                {
                    rVal -= rValDelta;
                }
            }

            // to correct the angles (deg or gon) is to convert the values to rad always

            else if (Name == "angle" || IsAngle)
            {
                if (RealValueUnit == "deg")
                {
                    rVal = rVal * (Math.PI / 180.0);
                }
                else if (RealValueUnit == "gon")
                {
                    rVal = rVal * (Math.PI / 200.0);
                }
            }
        }

        public void UpdateTextBoxValue()
        {
            // to correct the values for relabsmode, if values are displayed as absolute

            if (HasRelAbsModes)
            {
                // Mode 1 shows rVal plus the delta, and all other modes show rVal unchanged.
                if (PropertyMode == 1)
                {
                    textBoxValue.Text = StringHelper.DoubleToString(rVal + rValDelta,
                                                                           0,
                                                                           rValDecPlaces);
                }
                else
                {
                    textBoxValue.Text = StringHelper.DoubleToString(rVal,
                                                                                0,
                                                                                rValDecPlaces);
                }
            }

            // to correct the angles (deg or gon), the values are always given in rad

            else if (Name == "angle" || IsAngle)
            {
                // A negative angle gets one full turn added, and the normalised value is written
                // back to rVal. For example, -π/2 becomes 3π/2 and displays as 270.00 in deg.
                if (rVal < 0.0)
                {
                    rVal += Math.PI * 2.0;
                }

                if (RealValueUnit == "deg")
                {
                    // Degrees and gon always show 2 decimals and radians show 4. DecPlaces does
                    // not apply to angles.
                    textBoxValue.Text = StringHelper.DoubleToString(rVal * 180.0 / Math.PI, 0, 2);
                }
                else if (RealValueUnit == "gon")
                {
                    textBoxValue.Text = StringHelper.DoubleToString(rVal * 200.0 / Math.PI, 0, 2);
                }
                else
                {
                    textBoxValue.Text = StringHelper.DoubleToString(rVal, 0, 4);
                }
            }

            else
            {
                textBoxValue.Text = StringHelper.DoubleToString(rVal, 0, rValDecPlaces);
            }

            // In InTextBox mode the label text, such as "°", is appended to the value text.
            if (UnitDisplay == UnitDisplayType.InTextBox)
            {
                textBoxValue.Text += labelUnit.Text;
            }
        }

        //
        // Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //
        // Property Mode Data

        public class PropertyModeData
        {
            /// <summary>
            /// Index into the shared resource image list, where -1 means no icon.
            /// </summary>
            private int iconIndex;
            private string caption;

            public int IconIndex
            {
                get { return iconIndex; }
                set { iconIndex = value; }
            }

            public string Caption
            {
                get { return caption; }
                set { caption = value; }
            }

            public PropertyModeData()
            {
                iconIndex = -1;
                caption = "";
            }

            public PropertyModeData(int iconIndex, string caption)
            {
                this.iconIndex = iconIndex;
                this.caption = caption;
            }
        }
    }
}
