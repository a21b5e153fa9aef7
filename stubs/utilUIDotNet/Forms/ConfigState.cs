// Stand-in for the maker's dialog placement setting (the library can't be had): only the values cadUIDotNet uses.
namespace utilUIDotNet.Forms
{
	/// <summary>Where a dialog takes its place and size from.</summary>
	public enum ConfigState
	{
		/// <summary>Place and size follow the parent window.</summary>
		BothMatchParent
	}
}
