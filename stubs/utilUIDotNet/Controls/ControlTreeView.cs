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

		private System.Collections.ArrayList selectedNodes = new System.Collections.ArrayList();

		/// <summary>With MultiSelect, a Ctrl+click adds the node to the selected nodes.</summary>
		public bool MultiSelect { get; set; }

		/// <summary>The first of the selected nodes.</summary>
		public TreeNode FirstSelectedNode { get; set; }

		/// <summary>The selected nodes that are still in the tree (with MultiSelect marked in the highlight colours).</summary>
		public System.Collections.ArrayList SelectedNodes
		{
			get
			{
				for (int i = selectedNodes.Count - 1; i >= 0; i--)
					if (((TreeNode)selectedNodes[i]).TreeView != this)
						selectedNodes.RemoveAt(i);
				return selectedNodes;
			}
			set { selectedNodes = value ?? new System.Collections.ArrayList(); }
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			if (!MultiSelect || (ModifierKeys & Keys.Control) == 0)
			{
				foreach (TreeNode node in SelectedNodes)
					node.BackColor = node.ForeColor = System.Drawing.Color.Empty;
				selectedNodes.Clear();
			}
			if (e.Node != null && !selectedNodes.Contains(e.Node))
			{
				selectedNodes.Add(e.Node);
				if (MultiSelect)
				{
					e.Node.BackColor = System.Drawing.SystemColors.Highlight;
					e.Node.ForeColor = System.Drawing.SystemColors.HighlightText;
				}
			}
			FirstSelectedNode = selectedNodes.Count > 0 ? (TreeNode)selectedNodes[0] : null;
			base.OnAfterSelect(e);
		}
	}

	public class MultiSelTreeNode : TreeNode
	{
	}
}
