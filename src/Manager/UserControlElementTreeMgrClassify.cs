using System.ComponentModel;
using System.Windows.Forms;

namespace cadUIDotNet.Manager;

/// <summary>
/// Tree of the classification entries; an entry's child rows are indented one level.
/// </summary>
[ToolboxItem(true)]
public class UserControlElementTreeMgrClassify : UserControlElementTreeMgrDefault
{
	private IContainer components;

	public UserControlElementTreeMgrClassify()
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
		Name = "UserControlElementTreeMgrClassify";
		ResumeLayout(false);
	}
}
