// Stand-in for the maker's folder tree (the library can't be had): only the members cadUIDotNet uses.
// Its roots are the path nodes (AddRootNode) and the root of a folder SelectPath is asked for that no path node holds;
// subfolders are read when a node is expanded. Choosing a folder raises SelectedFolderChanged; the context menu of a
// folder makes it a path node (OnAddPathNode), that of a path node removes it (OnRemovePathNode). RefreshTree reads a
// folder again and raises FolderContentChanged. Key presses in the tree are the control's KeyDown. When a click or a key
// expands or collapses a node so that the visible nodes need another height, OnSizeChangedOnClick asks for that size.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using utilUIDotNet.Controls.Basic;

namespace utilUIDotNet.UserControls.Basic
{
	public class UserControlFolderView : UserControl
	{
		public delegate void SelectedFolderChangedEventHandler(object sender, SelectedFolderChangedEventArgs e);
		public delegate void FolderContentChangedEventHandler(object sender, FolderContentChangedEventArgs e);
		public delegate void AddPathNodeEventHandler(object sender, AddPathNodeEventArgs e);
		public delegate void RemovePathNodeEventHandler(object sender, RemovePathNodeEventArgs e);
		public delegate void SizeChangedOnClickEventHandler(object sender, SizeChangedOnClickEventArgs e);

		/// <summary>The size the folder tree asks for.</summary>
		public class SizeChangedOnClickEventArgs : EventArgs
		{
			public SizeChangedOnClickEventArgs(Size changedSize)
			{
				ChangedSize = changedSize;
			}

			public Size ChangedSize { get; }
		}

		public event SelectedFolderChangedEventHandler SelectedFolderChanged;
		public event FolderContentChangedEventHandler FolderContentChanged;
		public event AddPathNodeEventHandler OnAddPathNode;
		public event RemovePathNodeEventHandler OnRemovePathNode;
		/// <summary>Asks for the size the visible nodes need after a click or a key expanded or collapsed a node.</summary>
		public event SizeChangedOnClickEventHandler OnSizeChangedOnClick;

		private readonly TreeView treeView = new TreeView { Dock = DockStyle.Fill };
		private readonly List<TreeNode> pathNodes = new List<TreeNode>();
		private readonly ContextMenuStrip menu = new ContextMenuStrip();
		private readonly ToolStripMenuItem menuAdd = new ToolStripMenuItem("Add path node");
		private readonly ToolStripMenuItem menuRemove = new ToolStripMenuItem("Remove path node");
		private TreeNode menuNode;
		private string selectedPath;
		// The height the visible nodes needed before a node was expanded or collapsed; -1 when none was.
		private int heightBefore = -1;

		public UserControlFolderView()
		{
			Controls.Add(treeView);
			menu.Items.Add(menuAdd);
			menu.Items.Add(menuRemove);
			menuAdd.Click += (sender, e) => AddPathNode(menuNode);
			menuRemove.Click += (sender, e) => RemovePathNode(menuNode);
			treeView.BeforeExpand += (sender, e) =>
			{
				KeepHeight();
				LoadChildren(e.Node, false);
			};
			treeView.BeforeCollapse += (sender, e) => KeepHeight();
			// The tree expands or collapses before it reports the press, so the size is asked for on the release.
			treeView.MouseUp += (sender, e) => AskForSize();
			treeView.KeyUp += (sender, e) => AskForSize();
			// Made, the tree selects its node again and expands the folders above it; that is no press.
			Load += (sender, e) => heightBefore = -1;
			treeView.AfterSelect += (sender, e) =>
			{
				// Only another folder than the one selected last counts (the tree selects its node again when it is made).
				if (e.Node != null && (string)e.Node.Tag != selectedPath)
				{
					selectedPath = (string)e.Node.Tag;
					SelectedFolderChanged?.Invoke(this, new SelectedFolderChangedEventArgs(selectedPath));
				}
			};
			treeView.NodeMouseClick += (sender, e) =>
			{
				if (e.Button != MouseButtons.Right)
					return;
				menuNode = e.Node;
				menuAdd.Enabled = FindRoot((string)e.Node.Tag, true) == null;
				menuRemove.Enabled = pathNodes.Contains(e.Node);
				menu.Show(treeView, e.Location);
			};
			treeView.KeyDown += (sender, e) => OnKeyDown(e);
		}

		public bool HideSelection
		{
			get { return treeView.HideSelection; }
			set { treeView.HideSelection = value; }
		}

		public bool Sorted
		{
			get { return treeView.Sorted; }
			set { treeView.Sorted = value; }
		}

		/// <summary>Adds the folder as a root of the tree unless it is one already.</summary>
		public void AddRootNode(string path)
		{
			if (string.IsNullOrEmpty(path) || FindRoot(path, true) != null)
				return;
			TreeNode node = NewNode(path, path);
			pathNodes.Add(node);
			treeView.Nodes.Add(node);
		}

		/// <summary>Selects the folder's node (without raising SelectedFolderChanged); with expand its subfolders show.</summary>
		public void SelectPath(string path, bool expand)
		{
			TreeNode node = FindNode(path);
			if (node == null)
				return;
			selectedPath = (string)node.Tag;
			treeView.SelectedNode = node;
			if (expand)
				node.Expand();
			heightBefore = -1;
		}

		/// <summary>Reads the folder's subfolders again and raises FolderContentChanged for it.</summary>
		public void RefreshTree(string path)
		{
			if (string.IsNullOrEmpty(path))
				return;
			TreeNode node = FindNode(path);
			if (node != null)
				LoadChildren(node, true);
			FolderContentChanged?.Invoke(this, new FolderContentChangedEventArgs(path));
		}

		private void AddPathNode(TreeNode node)
		{
			string path = (string)node.Tag;
			AddRootNode(path);
			OnAddPathNode?.Invoke(this, new AddPathNodeEventArgs(path));
		}

		private void RemovePathNode(TreeNode node)
		{
			pathNodes.Remove(node);
			node.Remove();
			OnRemovePathNode?.Invoke(this, new RemovePathNodeEventArgs((string)node.Tag));
		}

		/// <summary>The height the visible nodes need, with the tree's border.</summary>
		private int NeededHeight()
		{
			int count = 0;
			for (TreeNode node = treeView.Nodes.Count > 0 ? treeView.Nodes[0] : null; node != null; node = node.NextVisibleNode)
				count++;
			return count * treeView.ItemHeight + treeView.Height - treeView.ClientSize.Height;
		}

		private void KeepHeight()
		{
			if (heightBefore < 0)
				heightBefore = NeededHeight();
		}

		private void AskForSize()
		{
			int before = heightBefore;
			heightBefore = -1;
			int height = NeededHeight();
			if (before >= 0 && height != before)
				OnSizeChangedOnClick?.Invoke(this, new SizeChangedOnClickEventArgs(new Size(Width, height)));
		}

		private static TreeNode NewNode(string text, string path)
		{
			var node = new TreeNode(text) { Tag = path };
			// A placeholder child until the subfolders are read on expanding.
			node.Nodes.Add(new TreeNode());
			return node;
		}

		private void LoadChildren(TreeNode node, bool again)
		{
			if (!again && !(node.Nodes.Count == 1 && node.Nodes[0].Tag == null))
				return;
			node.Nodes.Clear();
			string[] folders;
			try
			{
				folders = Directory.GetDirectories((string)node.Tag);
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				return;
			}
			foreach (string folder in folders)
				node.Nodes.Add(NewNode(Path.GetFileName(folder), folder));
		}

		/// <summary>The root that holds the path (exactly, with exact), the longest one first.</summary>
		private TreeNode FindRoot(string path, bool exact)
		{
			TreeNode found = null;
			foreach (TreeNode root in treeView.Nodes)
			{
				string rootPath = (string)root.Tag;
				bool holds = exact ? SamePath(rootPath, path) : SamePath(rootPath, path) || path.StartsWith(rootPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.Ordinal);
				if (holds && (found == null || rootPath.Length > ((string)found.Tag).Length))
					found = root;
			}
			return found;
		}

		/// <summary>The node of the folder, reading the folders on the way; a root is added for a path no root holds.</summary>
		private TreeNode FindNode(string path)
		{
			if (string.IsNullOrEmpty(path) || !Path.IsPathRooted(path))
				return null;
			TreeNode node = FindRoot(path, false);
			if (node == null)
			{
				string drive = Path.GetPathRoot(path);
				node = NewNode(drive, drive);
				treeView.Nodes.Add(node);
			}
			string rest = path.Substring(((string)node.Tag).Length);
			foreach (string name in rest.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries))
			{
				LoadChildren(node, false);
				TreeNode child = null;
				foreach (TreeNode candidate in node.Nodes)
					if (candidate.Text == name)
						child = candidate;
				if (child == null)
					return null;
				node = child;
			}
			return node;
		}

		private static bool SamePath(string a, string b)
		{
			return string.Equals(a.TrimEnd(Path.DirectorySeparatorChar), b.TrimEnd(Path.DirectorySeparatorChar), StringComparison.Ordinal);
		}
	}
}
