// Stand-in for the maker's folder tree event arguments (the library can't be had): only the members cadUIDotNet uses.
// Each names the folder the event is about.
using System;

namespace utilUIDotNet.Controls.Basic
{
	public class FolderEventArgs : EventArgs
	{
		public FolderEventArgs(string path)
		{
			Path = path;
		}

		public string Path { get; }
	}

	/// <summary>The user selected the folder.</summary>
	public class SelectedFolderChangedEventArgs : FolderEventArgs
	{
		public SelectedFolderChangedEventArgs(string path) : base(path) { }
	}

	/// <summary>The files in the folder may have changed.</summary>
	public class FolderContentChangedEventArgs : FolderEventArgs
	{
		public FolderContentChangedEventArgs(string path) : base(path) { }
	}

	/// <summary>The user made the folder a path node.</summary>
	public class AddPathNodeEventArgs : FolderEventArgs
	{
		public AddPathNodeEventArgs(string path) : base(path) { }
	}

	/// <summary>The user removed the path node of the folder.</summary>
	public class RemovePathNodeEventArgs : FolderEventArgs
	{
		public RemovePathNodeEventArgs(string path) : base(path) { }
	}
}
