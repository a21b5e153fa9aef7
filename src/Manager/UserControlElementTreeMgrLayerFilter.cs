using System.ComponentModel;
using System.Windows.Forms;

namespace cadUIDotNet.Manager;

/// <summary>
/// Tree of the layer filters below the layer tree, under the filter toolbar.
/// </summary>
[ToolboxItem(true)]
public class UserControlElementTreeMgrLayerFilter : UserControlElementTreeMgrDefault
{
	private IContainer components;

	public UserControlElementTreeMgrLayerFilter()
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
		Name = "UserControlElementTreeMgrLayerFilter";
		ResumeLayout(false);
	}
}
