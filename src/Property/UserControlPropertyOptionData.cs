using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using utilUIDotNet.Controls;
using utilUIDotNet.Controls.Basic;
using utilUIDotNet.Forms;
using utilUIDotNet.UserControls;

namespace cadUIDotNet.Property
{
    /// <summary>
    /// Einstellbare Option z.B. auch Datensatz
    /// </summary>
    public class UserControlPropertyOptionData : UserControlPropertyBaseData
    {
        /// <summary>
        /// Liste von Optionswerten
        /// </summary>
        public List<string> propertyOptionList;
        private string selectedText;
        private int selectedIndex;
        private bool specialItemActivated;
        private int specialItemIndex;
        private bool optionChanged;
        private ComboBoxStyle dropDownStyle;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public UserControlPropertyOptionData():base()
        {
            propertyOptionList = new List<string>();
            selectedText="";
            // -1 means no list entry is selected. Text then returns selectedText instead.
            selectedIndex=-1;
            specialItemActivated=false;
            specialItemIndex=-1;
            optionChanged=false;
            DropDownStyle=ComboBoxStyle.DropDownList;
        }

        #region eigenschaften

        /// <summary>
        /// Anzahl der Optionen
        /// </summary>
        public int OptionCount
        {
            get {return propertyOptionList.Count;}
            set {
                // wenn anzahl der unterschiedlich
                if (propertyOptionList.Count != value)
                {
                    optionChanged = true;
                }
                // auffüllen
                while (propertyOptionList.Count < value)
                {
                    propertyOptionList.Add("");
                }
                // kleiner machen
                if (propertyOptionList.Count > value)
                {
                    // Removes the tail. Example: 5 entries and value 3 gives delta 2, removing
                    // indices 3 and 4. A negative value makes RemoveRange throw.
                    int delta=propertyOptionList.Count - value;
                    propertyOptionList.RemoveRange(propertyOptionList.Count-delta, delta);
                    // A selection beyond the new end falls back to the first entry, or to -1 when
                    // no entry is left.
                    if (selectedIndex >= value)
                        selectedIndex = value > 0 ? 0 : -1;
                }
            }
        }

        /// <summary>
        /// Angabe ob der Inhalt der Optionsliste verändert wurde
        /// <para>wird im Client auf false gesetzt</para>
        /// </summary>
        public bool OptionChanged
        {
            get { return optionChanged; }
            set { optionChanged = value; }
        }

        /// <summary>
        /// Setzen einer Option
        /// </summary>
        /// <param name="index">zu setzender Index</param>
        /// <param name="text">zu setzender Text</param>
        /// <returns>letzter Index der Optionsliste</returns>
        public int SetOption(int index, string text)
        {
            // auffüllen der Optionsliste
            if(index>=propertyOptionList.Count)
            {
                // Any index at or past the end appends exactly one entry. Example: index 10 on a
                // 3-entry list writes at 3 and returns 3. A negative index throws at the indexer.
                index = propertyOptionList.Count;
                propertyOptionList.Add("");
            }
            // Text setzen
            if (propertyOptionList[index] != text)
            {
                // optionChanged is set only when the text actually differs.
                propertyOptionList[index] = text;
                optionChanged = true;
            }
            return index;
        }

        /// <summary>
        /// selektierte Option der Liste
        /// </summary>
        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value != selectedIndex)
                {
                    if (value >= propertyOptionList.Count)
                    {
                        // Only values at or past the end become -1. Values below -1 are stored
                        // unchanged.
                        value = -1;
                    }
                    // wenn übergebener index gültig ist wird auch der Wert gültig gesetzt
                    if (value != -1)
                    {
                        // Valid is only ever raised here, never cleared.
                        Valid = true;
                    }
                    selectedIndex = value;
                }
            }
        }

        /// <summary>
        /// Angabe ob das spezielle Item aktiviert wird
        /// </summary>
        public bool SpecialItemActivated
        {
            get { return specialItemActivated; }
            set { specialItemActivated = value; }
        }

        /// <summary>
        /// Index des Specialitems
        /// </summary>
        public int SpecialItemIndex
        {
            get { return specialItemIndex; }
            set { specialItemIndex = value; }
        }

        /// <summary>
        /// aktuell selektierter Optionstext
        /// </summary>
        public string Text
        {
            get 
            {
                // While an index is selected, the list entry wins over selectedText, which may
                // hold an older value.
                if (selectedIndex != -1)
                    return propertyOptionList[selectedIndex];
                else
                    return selectedText;
            }
            set
            {
                // Null is ignored. Text that is not in the list is kept with selectedIndex -1,
                // which allows free text in an editable drop-down. Assigning the text shown does
                // not recompute the index, even if the list has changed since.
                if (value != null && !Text.Equals(value))
                {
                    selectedText = value;
                    selectedIndex =propertyOptionList.IndexOf(selectedText);
                    Valid = !string.IsNullOrEmpty(selectedText);
                }
            }
        }

        /// <summary>
        /// Stil des Dropdown-Controls
        /// </summary>
        public ComboBoxStyle DropDownStyle
        {
            get{return dropDownStyle;}
            set
            {
                if (dropDownStyle != value)
                {
                    dropDownStyle = value;
                }
            }
        }

        #endregion

        #region interne funktionen

        /// <summary>
        /// Angabe um welche Art des UserControls es sich im UserControl handelt
        /// <para>int Wert wird per DropDownStyle angehangen wegen der beiden verschiedenen
        /// möglichen Styles</para>
        /// </summary>
        protected override string GetControlType()
        {
            // The enum member name, e.g. "DropDownList", is appended. The key differs per style
            // because GenerateControl fixes the style when the control is built.
            return typeof(UserControlPropertyOption).Name + DropDownStyle.ToString();
        }

        /// <summary>
        /// erzeugt das UserControl zu dieser Dateninstanz
        /// </summary>
        protected override UserControlElementItem GenerateControl()
        {
            return new UserControlPropertyOption(DropDownStyle);
        }

        /// <summary>
        /// Übertragen der Daten von hier ins Uicontrol
        /// </summary>
        protected override void LoadControl()
        {
            base.LoadControl();
        }

        /// <summary>
        /// Deaktivieren des aktivierten Usercontrols
        /// </summary>
        public override void DeactivateItem()
        {
            // EndEdit is called only on a UserControlPropertyOption control. With no control or
            // another type, nothing happens.
            if (Control is UserControlPropertyOption valueControl)
            {
                valueControl.EndEdit();
            }
        }
        #endregion
        
    }

}
