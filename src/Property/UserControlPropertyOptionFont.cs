/*
 * A property row that paints the selected font name as text and, while editing, covers itself with
 * a font combo box. A click or Return calls BeginEdit, which sets editing and calls Update. The
 * UpdateControl override then copies items, headers and selection from
 * UserControlPropertyOptionFontData into the combo, and shows and focuses it. A selection change
 * only sets editChanged. SetValue writes the change back to the data, either from EndEdit (Return,
 * leave, lost focus, a second click, deactivation) or from OnIdle once the deadline from
 * InitSetValueTime has passed.
 */
namespace cadUIDotNet.Property
{
	using System;
	using cadUIDotNet;

	// Parameterless constructor is required for VS designer
	[System.ComponentModel.ToolboxItem(false)]
	public  class UserControlPropertyOptionFont : UserControlPropertyBase
	{
		/// <summary>
		/// Deadline after which OnIdle commits a pending selection; each non-Tab, non-Return key in
		/// the combo pushes it forward.
		/// </summary>
		private DateTime setValueTime;
		private bool editing;
		/// <summary>
		/// Set by SelectOption when the combo's index differs from the data, and cleared by
		/// SetValue after committing.
		/// </summary>
		private bool editChanged;
		private string selectedText;
		/// <summary>
		/// Decides whether showing the combo also opens its list: a click sets it true,
		/// ProtectedActivateItem sets it false.
		/// </summary>
		private bool dropDownOnEdit;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private utilUIDotNet.Controls.Basic.ControlFontComboBox controlPropertyFontComboBox;

		public UserControlPropertyOptionFont() 			
		{
			SetStyle( System.Windows.Forms.ControlStyles.DoubleBuffer | System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
			InitializeComponent();
			controlPropertyFontComboBox.Font = utilUIDotNet.utilUI.Fonts.DefaultFont;
			controlPropertyFontComboBox.Visible = false;
			controlPropertyFontComboBox.Top = -3;
			controlPropertyFontComboBox.Left = 0;
			selectedText = "";
			editChanged = false;
			dropDownOnEdit = true;
		}

		private void InitSetValueTime() 			
		{
			if (editing)
			{
				// Only runs while editing. For example, if AutoCommitValue were 500, a key pressed
				// at time T would delay the idle commit until T plus 500 ms.
				setValueTime = DateTime.Now.AddMilliseconds(utilUIDotNet.utilUI.Times.AutoCommitValue);
			}
		}

		void UpdateControl( UserControlPropertyOptionFontData optionData, utilUIDotNet.UserControls.UserControlElementItem.UpdateControlArgs args)
		{
			bool needSizeCheck = false;

			if (args.DataItemChanged || base.Enabled != !optionData.Locked) 
			{
				// Enabled always mirrors the inverse of Locked, and is reapplied whenever a
				// different data item is attached.
				base.Enabled = !optionData.Locked;
			}

			// Headflag, when changed option list have to refresh
			if ( args.DataItemChanged || ( controlPropertyFontComboBox.Items.Count != optionData.OptionCount ) || optionData.OptionChanged ) 
			{
				// Headers left at the default Position of -1 are skipped; the rest are passed to
				// AddHeader on every rebuild.
				foreach (UserControlPropertyOptionFontData.Header header in optionData.OptionHeader)
				{
					if (header.Position > -1)
					{
						controlPropertyFontComboBox.AddHeader( header.Position, header.Text);
					}
				}

				// Pads with empty items and then trims from the end so the counts match before
				// SetItem writes by index; with 3 items and OptionCount 5, two empty items are
				// added.
				while( controlPropertyFontComboBox.Items.Count < optionData.OptionCount ) 
				{
					controlPropertyFontComboBox.Items.Add("");
				}

				while( controlPropertyFontComboBox.Items.Count > optionData.OptionCount ) 
				{
					controlPropertyFontComboBox.Items.RemoveAt( controlPropertyFontComboBox.Items.Count-1);
				}

				var optionDataList = optionData.OptionList;
				for( int i = 0; i < optionDataList.Count; ++i)
				{
					string text = optionDataList[i];
					controlPropertyFontComboBox.SetItem( i, text);
				}

				// Clearing the flag here means the next update rebuilds only if the count differs
				// or the data marks a change again.
				optionData.OptionChanged = false;
				needSizeCheck = true;
			}

			if ( controlPropertyFontComboBox.SelectedIndex != optionData.SelectedIndex) 
			{
				// This raises SelectedIndexChanged and so reaches SelectOption, but the indices
				// now match, so editChanged stays unchanged.
				controlPropertyFontComboBox.SelectedIndex = optionData.SelectedIndex;
			}

			if ( selectedText != controlPropertyFontComboBox.SelectedFontName)
			{
				// Cached for OnPaint, which draws this text while the combo is hidden.
				selectedText = controlPropertyFontComboBox.SelectedFontName;
			}

			if ( args.SizeChanged || needSizeCheck)
			{
				if ( controlPropertyFontComboBox.Width > base.Width)
				{
					// After a resize or rebuild, keeps the combo no wider than the row.
					controlPropertyFontComboBox.Width = base.Width;
				}
			}

			if (editing)
			{
				// Only the first update after BeginEdit shows the combo: it is sized to the row,
				// given the data's font and focused.
				if (!controlPropertyFontComboBox.Visible)
				{
					controlPropertyFontComboBox.Width = base.Width;
					controlPropertyFontComboBox.Height = base.Height;
					controlPropertyFontComboBox.Font = optionData.Font;
					controlPropertyFontComboBox.Visible = true;

					if (dropDownOnEdit)
					{
						controlPropertyFontComboBox.DroppedDown = true;
					}

					controlPropertyFontComboBox.Focus();
				}
			}
			else
			{
				// Outside editing the list is closed and the combo hidden, so OnPaint's text is
				// what the user sees.
				controlPropertyFontComboBox.DroppedDown = false;
				controlPropertyFontComboBox.Visible = false;
			}
		}

		protected override void UpdateControl( utilUIDotNet.UserControls.UserControlElementItem.UpdateControlArgs args)
		{
			base.UpdateControl( args);
			if (args.ItemData != null && args.ItemData is UserControlPropertyOptionFontData) 
			{
				UpdateControl( (UserControlPropertyOptionFontData) args.ItemData, args);
			}
		}

		protected override void OnPaint( System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint( e);

			// Text is drawn only when not editing, because the visible combo covers the whole row
			// during an edit.
			if ( (!editing) && ( base.ItemData != null) && ( base.ItemData is UserControlPropertyOptionFontData)) 
			{
				UserControlPropertyOptionFontData optionData =  (UserControlPropertyOptionFontData)base.ItemData;
				System.Drawing.Rectangle rc = new System.Drawing.Rectangle( 0, 0, base.Width, base.Height);

				SetFontBrush( optionData.FontColor);

				e.Graphics.DrawString( selectedText, utilUIDotNet.utilUI.Fonts.DefaultFont, FontBrush, rc);
			}
		}

		protected override void OnIdle()
		{
			base.OnIdle();
			// Commits a pending selection on idle once the deadline is past, even if the edit is
			// still open.
			if ((setValueTime < DateTime.Now) && editChanged)
			{
				SetValue();
			}
		}

		private void SetValue()
		{
			if ( (base.ItemData != null) && (editChanged)) 
			{
				UserControlPropertyOptionFontData optionData = (UserControlPropertyOptionFontData) base.ItemData;
				// Copies the combo index into the data, caches the new name, notifies listeners of
				// the value change and clears the pending flag.
				optionData.SelectedIndex = controlPropertyFontComboBox.SelectedIndex;
				selectedText = controlPropertyFontComboBox.SelectedFontName;
				optionData.NotifyValueChanged();
				editChanged = false;
			}
		}

		private void BeginEdit()
		{
			if (!editing) 
			{
				editing = true;
				InitSetValueTime();
				// Update reloads the control, which runs UpdateControl with editing set and so
				// shows the combo.
				base.Update(); // cause load of controls
			}
		}

		public void EndEdit()
		{
			if (editing) 
			{
				// SelectOption runs first so a selection that still differs from the data is
				// flagged and committed by SetValue. Clearing editing before ItemData.Update makes
				// that update hide the combo.
				SelectOption();
				SetValue();
				editing = false;
				base.ItemData.Update();
			}
		}

		private void SelectOption( UserControlPropertyOptionFontData optionData)
		{
			// Flags a change only while editing and only when the combo's index differs from the
			// data's index.
			if ( editing && ( controlPropertyFontComboBox.SelectedIndex != optionData.SelectedIndex))
			{
				selectedText = controlPropertyFontComboBox.SelectedFontName;
				editChanged = true;
			}
		}

		private void SelectOption()
		{
			if (base.ItemData != null && base.ItemData is UserControlPropertyOptionFontData) 
			{
				SelectOption(  (UserControlPropertyOptionFontData) base.ItemData);
			}
		}

		private void UserControlPropertyOptionFont_Click(object sender, System.EventArgs e)
		{
			if (!editing) 
			{
				if (!dropDownOnEdit) 
				{
					// A click always opens the list on edit, undoing the false set by
					// ProtectedActivateItem.
					dropDownOnEdit = true;
				}
				BeginEdit();
			}
			else 
			{
				EndEdit();
			}
		}

		private void UserControlPropertyOptionFont_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				if (editing)
				{
					EndEdit();
				}
				else
				{
					BeginEdit();
				}
			}
		}

		private void controlPropertyFontComboBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ( e.KeyCode == System.Windows.Forms.Keys.Tab)
			{
				// Tab is passed to this row's own OnKeyDown instead of staying in the combo;
				// Return commits, and any other key restarts the auto-commit delay.
				OnKeyDown(e);
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.Return) 
			{
				EndEdit();
			} 
			else 
			{
				InitSetValueTime();
			}
		}

		private void controlPropertyFontComboBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ( e.KeyCode == System.Windows.Forms.Keys.Tab)
			{
				OnKeyDown(e);
			}
		}

		private void controlPropertyFontComboBox_Leave(object sender, System.EventArgs e)
		{
			EndEdit();
		}

		private void controlPropertyFontComboBox_LostFocus(object sender, System.EventArgs e)
		{
			EndEdit();	
		}

		private void controlPropertyFontComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SelectOption();
		}

		protected override void ProtectedActivateItem()
		{
			// Activation from outside starts an edit with the combo shown but its list closed.
			dropDownOnEdit = false;
			BeginEdit();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.controlPropertyFontComboBox = new utilUIDotNet.Controls.Basic.ControlFontComboBox( components);
			this.SuspendLayout();
			// 
			// controlPropertyFontComboBox
			// 
			this.controlPropertyFontComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
			this.controlPropertyFontComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.controlPropertyFontComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.controlPropertyFontComboBox.DropDownHeight = 250;
			this.controlPropertyFontComboBox.DropDownWidth = 121;
			this.controlPropertyFontComboBox.FormattingEnabled = true;
			this.controlPropertyFontComboBox.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.controlPropertyFontComboBox.IntegralHeight = false;
			this.controlPropertyFontComboBox.ItemHeight = 14;
			this.controlPropertyFontComboBox.Location = new System.Drawing.Point(3, 1);
			this.controlPropertyFontComboBox.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
			this.controlPropertyFontComboBox.Name = "controlPropertyFontComboBox";
			this.controlPropertyFontComboBox.Size = new System.Drawing.Size(121, 20);
			this.controlPropertyFontComboBox.TabIndex = 3;
			this.controlPropertyFontComboBox.LostFocus += new System.EventHandler(controlPropertyFontComboBox_LostFocus);
			this.controlPropertyFontComboBox.SelectedIndexChanged += new System.EventHandler(controlPropertyFontComboBox_SelectedIndexChanged);
			this.controlPropertyFontComboBox.Leave += new System.EventHandler(controlPropertyFontComboBox_Leave);
			this.controlPropertyFontComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(controlPropertyFontComboBox_KeyUp);
			this.controlPropertyFontComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(controlPropertyFontComboBox_KeyDown);
			// 
			// UserControlPropertyOptionFont
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.controlPropertyFontComboBox);
			this.Name = "UserControlPropertyOptionFont";
			this.Size = new System.Drawing.Size(129, 30);
			this.Click += new System.EventHandler(this.UserControlPropertyOptionFont_Click);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UserControlPropertyOptionFont_KeyDown);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
