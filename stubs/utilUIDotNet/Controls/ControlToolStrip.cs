// Stand-in for the maker's tool strip and its button data (the library can't be had): only the members cadUIDotNet
// uses. Buttons are kept in groups by command id and ShowToolStrip shows the buttons of one group. A click on an
// enabled button raises ToolStripCallback with its command id; a toggle button flips its state first.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CutilDotNet.Util;
using utilUIDotNet.UserControls;

namespace utilUIDotNet.Controls.Basic
{
	public class ControlToolStrip : ToolStrip
	{
		/// <summary>The buttons of one group, by command id.</summary>
		public class ControlToolStripItemGroup
		{
			private readonly ControlToolStrip owner;
			private readonly int group;
			private readonly Dictionary<int, ControlToolStripButtonData> items = new Dictionary<int, ControlToolStripButtonData>();

			internal ControlToolStripItemGroup(ControlToolStrip owner, int group)
			{
				this.owner = owner;
				this.group = group;
			}

			internal IEnumerable<ControlToolStripButtonData> Items => items.Values;

			/// <summary>The button of the command, or null.</summary>
			public ControlToolStripButtonData GetToolStripItem(int command)
			{
				return items.TryGetValue(command, out ControlToolStripButtonData data) ? data : null;
			}

			public void AddToolStripItem(ControlToolStripButtonData data)
			{
				items[data.command] = data;
				data.button.Visible = owner.shownGroup == group;
				data.button.Click += (sender, e) => owner.OnButtonClick(data);
				owner.Items.Add(data.button);
			}

			public void SetEnabled(int command, bool enabled)
			{
				ControlToolStripButtonData data = GetToolStripItem(command);
				if (data != null)
					data.button.Enabled = enabled;
			}
		}

		/// <summary>A click on a button: its command id, and for a toggle button its new state.</summary>
		public class ToolStripItemEventArgs : ElementCallbackArgs
		{
			public ToolStripItemEventArgs(int command, bool? isChecked)
				: base(null)
			{
				AddParam(new DotNetCallbackArgsParamInt32("Command", command));
				if (isChecked.HasValue)
					AddParam(new DotNetCallbackArgsParamBool("Checked", isChecked.Value));
			}
		}

		private readonly Dictionary<int, ControlToolStripItemGroup> groups = new Dictionary<int, ControlToolStripItemGroup>();
		private readonly ToolTip toolTip = new ToolTip();
		private string tooltipText;
		private int shownGroup = -1;

		/// <summary>Raised with ToolStripItemEventArgs when a button is clicked.</summary>
		public event DotNetCallbackEventHandler ToolStripCallback;

		public ControlToolStrip(IContainer container)
		{
			container?.Add(this);
		}

		/// <summary>The tooltip of the strip itself (its empty space).</summary>
		public string TooltipText
		{
			get { return tooltipText; }
			set { tooltipText = value; toolTip.SetToolTip(this, value ?? ""); }
		}

		/// <summary>The group of that number; made on first use.</summary>
		public ControlToolStripItemGroup GetToolStripItemGroup(int group)
		{
			if (!groups.TryGetValue(group, out ControlToolStripItemGroup itemGroup))
				groups[group] = itemGroup = new ControlToolStripItemGroup(this, group);
			return itemGroup;
		}

		/// <summary>Shows the buttons of the group and hides the others.</summary>
		public void ShowToolStrip(int group)
		{
			shownGroup = group;
			foreach (KeyValuePair<int, ControlToolStripItemGroup> pair in groups)
				foreach (ControlToolStripButtonData data in pair.Value.Items)
					data.button.Visible = pair.Key == group;
		}

		private void OnButtonClick(ControlToolStripButtonData data)
		{
			ToolStripCallback?.Invoke(this, new ToolStripItemEventArgs(data.command, data.button.CheckOnClick ? data.button.Checked : (bool?)null));
		}
	}

	/// <summary>A button of a ControlToolStrip: the image is shown, the text where there is no image.</summary>
	public class ControlToolStripButtonData
	{
		internal readonly int command;
		internal readonly ToolStripButton button;

		public ControlToolStripButtonData(int command, Image image, string text, string toolTip)
		{
			this.command = command;
			button = new ToolStripButton(text, image) { ToolTipText = toolTip, DisplayStyle = image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text };
		}
	}

	/// <summary>A button that keeps its pressed state; a click flips it.</summary>
	public class ControlToolStripButtonToggleData : ControlToolStripButtonData
	{
		public ControlToolStripButtonToggleData(int command, Image image, string text, string toolTip, int toggleId, bool isChecked)
			: base(command, image, text, toolTip)
		{
			button.CheckOnClick = true;
			button.Checked = isChecked;
		}
	}
}
