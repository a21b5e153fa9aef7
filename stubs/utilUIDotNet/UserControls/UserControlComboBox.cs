// Stand-in for the maker's combo box control (the library can't be had): only the members cadUIDotNet uses.
// A user control that holds one combo box and passes its items, selection and selection event on.
using System;
using System.Windows.Forms;

namespace utilUIDotNet.UserControls
{
	public class UserControlComboBox : UserControl
	{
		public event EventHandler SelectedIndexChanged;

		public UserControlComboBox()
		{
			ComboBox = new ComboBox { Dock = DockStyle.Fill };
			ComboBox.SelectedIndexChanged += (s, e) => SelectedIndexChanged?.Invoke(this, e);
			Controls.Add(ComboBox);
			Height = ComboBox.Height;
		}

		public ComboBox ComboBox { get; }

		public ComboBox.ObjectCollection Items => ComboBox.Items;

		public int SelectedIndex
		{
			get { return ComboBox.SelectedIndex; }
			set { ComboBox.SelectedIndex = value; }
		}

		/// <summary>The text in the combo box: the selected item's, or what the user typed.</summary>
		public override string Text
		{
			get { return ComboBox.Text; }
			set { ComboBox.Text = value; }
		}

		/// <summary>True lets the user only choose from the list; false lets him type a text too.</summary>
		public bool ReadOnly
		{
			get { return ComboBox.DropDownStyle == ComboBoxStyle.DropDownList; }
			set { ComboBox.DropDownStyle = value ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}

		public int DropDownHeight
		{
			get { return ComboBox.DropDownHeight; }
			set { ComboBox.DropDownHeight = value; }
		}
	}
}
