using System;
using System.Drawing;
using System.Windows.Forms;
using cadUIDotNet.Manager;
using CutilDotNet.Util;
using utilUIDotNet.UserControls;

namespace Host
{
	/// <summary>
	/// storey &lt;name&gt;... [section]: the storey manager with one tree row and one table row per storey name.
	/// With section it shows the height-section panel holding one control of the host's own, whose button "Zurück" returns
	/// to the view shown before.
	/// </summary>
	public static class StoreyPart
	{
		public static Form Create(string[] args)
		{
			var form = new FormMgrStorey();
			bool section = false;
			// The CAD program puts its storey images into the shared image list; these stand for them.
			int type = Image("host_storey_type", Color.SteelBlue);
			int visible = Image("host_storey_visible", Color.SeaGreen);
			int locked = Image("host_storey_locked", Color.Firebrick);
			foreach (string name in args)
			{
				if (name == "section")
				{
					section = true;
					continue;
				}
				form.Tree.Items.Add(new UserControlElementTreeMgrStoreyItemData { Text = name, ImageStoreyType = type, ImageStoreyVisible = visible, ImageStoreyLocked = locked });
				form.Table.Items.Add(new UserControlElementTableMgrStoreyItemData { Text = name, ImageStoreyType = type, ImageStoreyState = visible });
			}
			Program.SubscribeAll(form, (name, a) => Answer(form, a));
			if (section)
				form.Load += (sender, e) =>
				{
					form.DisplayStyle = FormMgrStorey.DisplayStyleType.Section;
					// The panel sizes each control in it to itself; the button under the label's text returns to the view shown before.
					var label = new Label { Text = "height section of the host", BackColor = Color.LightYellow, BorderStyle = BorderStyle.FixedSingle };
					var back = new Button { Text = "Zurück", Top = 2 * label.Font.Height, TextAlign = ContentAlignment.TopCenter };
					back.Click += (s, a) => form.DisplayStyle = FormMgrStorey.DisplayStyleType.Last;
					label.Controls.Add(back);
					form.ControlPanelHeightSection.Controls.Add(label);
				};
			return form;
		}

		/// <summary>What the CAD program does with the storey manager's commands.</summary>
		private static void Answer(FormMgrStorey form, DotNetCallbackArgs args)
		{
			if (!(args is UserControlElement.MenuCommandEventArgs command))
				return;
			switch (Convert.ToInt32(command.Command))
			{
				case MgrStoreyContextMenuCommand.TreeView:
					form.DisplayStyle = form.DisplayStyle == FormMgrStorey.DisplayStyleType.Tree ? FormMgrStorey.DisplayStyleType.Table : FormMgrStorey.DisplayStyleType.Tree;
					break;
				case MgrStoreyContextMenuCommand.ShowText:
					var table = (UserControlElementTableMgrStorey)form.Table;
					table.ShowItemNames = !table.ShowItemNames;
					break;
			}
			args.Handled = true;
		}

		private static int Image(string name, Color color)
		{
			using (var bitmap = new Bitmap(16, 16))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Color.Magenta);
					using (var brush = new SolidBrush(color))
						g.FillRectangle(brush, 2, 2, 12, 12);
				}
				return utilUIDotNet.utilUI.ResourceImageList.AddBitmap(name, bitmap, Color.Magenta, false);
			}
		}
	}
}
