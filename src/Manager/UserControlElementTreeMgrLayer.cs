using System.ComponentModel;
using System.Windows.Forms;

namespace cadUIDotNet.Manager;

/// <summary>
/// Tree of the layers in the layer manager.
/// </summary>
[ToolboxItem(true)]
public class UserControlElementTreeMgrLayer : UserControlElementTreeMgrDefault
{
	private IContainer components;

	public UserControlElementTreeMgrLayer()
	{
		InitializeComponent();
		// The rows of the first level start at the left edge.
		DefineLevelShifting(1, 0);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		SuspendLayout();
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 14f);
		Name = "UserControlElementTreeMgrLayer";
		ResumeLayout(false);
	}
}
