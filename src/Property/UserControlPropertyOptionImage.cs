/*
 * A property row that shows image options in an image list view. The UpdateControl override copies
 * UserControlPropertyOptionImageData into the view. It sets the enabled state from Locked, and
 * sets the item count and each item's text, transparency and image handle when the data changed.
 * It then sets the selected item. Data flows the other way when the user picks an item: the
 * SelectedChanged handler writes that item's position into the data's SelectedIndex and notifies
 * listeners.
 */
namespace cadUIDotNet.Property
{
	using cadUIDotNet;

	// Parameterless constructor is required for VS designer
	[System.ComponentModel.ToolboxItem(false)]
	public class UserControlPropertyOptionImage : UserControlPropertyBase
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public UserControlPropertyOptionImage()
		{
			SetStyle( System.Windows.Forms.ControlStyles.UserPaint |
				System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
				System.Windows.Forms.ControlStyles.DoubleBuffer |
				System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer,				
				true);
			InitializeComponent();
			// Subscribed after InitializeComponent, because the view only exists once that method
			// has created it.
			userControlPropertyImageListView.SelectedChanged += new utilUIDotNet.UserControls.Basic.UserControlImageListView.SelectedChangedEventHandler( userControlPropertyImageListView_SelectedChanged);
		}

		void userControlPropertyImageListView_SelectedChanged(utilUIDotNet.UserControls.Basic.UserControlImageListViewItem item)
		{
			if ( base.ItemData != null && base.ItemData is UserControlPropertyOptionImageData) 
			{
				UserControlPropertyOptionImageData optionData = (UserControlPropertyOptionImageData) base.ItemData;
				// The position comes from IndexOf on the view's items. The data's setter turns an
				// index at or past its count into 0.
				optionData.SelectedIndex = userControlPropertyImageListView.Items.IndexOf( item);
				optionData.NotifyValueChanged();
			}
		}

		private void UpdateSize( UserControlPropertyOptionImageData optionData)
		{
		}

		private void UpdateControl( UserControlPropertyOptionImageData optionData, utilUIDotNet.UserControls.UserControlElementItem.UpdateControlArgs args)
		{
			bool needRefresh = false;

			if (args.DataItemChanged || base.Enabled != !optionData.Locked) 
			{
				// Enabled always mirrors the inverse of Locked.
				base.Enabled = !optionData.Locked;
			}

			if ( args.DataItemChanged || 
				(userControlPropertyImageListView.Items.Count != optionData.OptionCount) || 
				optionData.OptionChanged) 
			{
				// ShowText is applied only when a different data item is attached, not on every
				// rebuild.
				if (args.DataItemChanged)
					userControlPropertyImageListView.EnableText = optionData.ShowText;
				// The count is set first, so the loop's indices line up one to one with the
				// entries in the data's public list.
				userControlPropertyImageListView.ItemCount = optionData.OptionCount;
				for( int i = 0; i < userControlPropertyImageListView.Items.Count; ++i)
				{
					UserControlPropertyOptionImageData.OptionImageDataItem optionDataItem = optionData.propertyOptionImageDataList[i];
					userControlPropertyImageListView.Items[i].Text = optionDataItem.Text;
					userControlPropertyImageListView.Items[i].Transparence = optionDataItem.Transparence;
					userControlPropertyImageListView.Items[i].ImageHandler = optionDataItem.ImageHandler;
				}

				optionData.OptionChanged = false;
				needRefresh = true;
			}

			// The selection is pushed to the view only when it falls within the current number of
			// items.
			if ( optionData.SelectedIndex < userControlPropertyImageListView.Items.Count ) 
			{
				userControlPropertyImageListView.SelectedItem = optionData.SelectedIndex;
			}

			if ( needRefresh || args.SizeChanged ) 
			{
				UpdateSize( optionData);
			}
		}

		protected override void UpdateControl( utilUIDotNet.UserControls.UserControlElementItem.UpdateControlArgs args)
		{
			base.UpdateControl( args);
			if (args.ItemData != null && args.ItemData is UserControlPropertyOptionImageData) 
			{
				UpdateControl( (UserControlPropertyOptionImageData) args.ItemData, args);
			}
		}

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.userControlPropertyImageListView = new utilUIDotNet.UserControls.Basic.UserControlImageListView();
			this.SuspendLayout();
			// 
			// userControlPropertyImageListView
			// 
			this.userControlPropertyImageListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.userControlPropertyImageListView.BackColor = System.Drawing.Color.White;
			this.userControlPropertyImageListView.EnableText = true;
			this.userControlPropertyImageListView.Font = new System.Drawing.Font("Arial", 8F);
			this.userControlPropertyImageListView.HasFocus = 0;
			this.userControlPropertyImageListView.ImageListStyle = utilUIDotNet.UserControls.Basic.ImageListStyles.IMGLSTYLE_SINGLE_BITMAP;
			this.userControlPropertyImageListView.ItemCount = 0;
			this.userControlPropertyImageListView.Location = new System.Drawing.Point(0, 0);
			this.userControlPropertyImageListView.Name = "userControlPropertyImageListView";
			this.userControlPropertyImageListView.SelectedItem = 0;
			this.userControlPropertyImageListView.Size = new System.Drawing.Size(204, 32);
			this.userControlPropertyImageListView.TabIndex = 0;
			// 
			// UserControlPropertyOptionImage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.userControlPropertyImageListView);
			this.Name = "UserControlPropertyOptionImage";
			this.Size = new System.Drawing.Size(204, 32);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Anchored on all four sides, so the view resizes with the row.
		/// </summary>
		private utilUIDotNet.UserControls.Basic.UserControlImageListView userControlPropertyImageListView;
	}
}
