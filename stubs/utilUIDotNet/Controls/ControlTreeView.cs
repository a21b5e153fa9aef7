// Stand-in for the maker's tree view and its node (the library can't be had): only the members cadUIDotNet uses.
// The tree draws its nodes itself.
using System.ComponentModel;
using System.Windows.Forms;

namespace utilUIDotNet.Controls.Basic
{
	public class ControlTreeView : TreeView
	{
		public ControlTreeView(IContainer container)
		{
			container?.Add(this);
		}

		public bool HighlightItems { get; set; }
		public bool FolderStyle { get; set; }

		/// <summary>The stand-in lets the tree view draw its nodes itself.</summary>
		public new TreeViewDrawMode DrawMode { get; set; }
	}

	public class MultiSelTreeNode : TreeNode
	{
	}
}
