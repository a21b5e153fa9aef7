// Stand-in for the maker's choice of how a dialog keeps its settings (the library can't be had): the values cadUIDotNet uses.
namespace utilUIDotNet.Forms
{
	public enum ConfigState
	{
		/// <summary>The dialog restores and stores its settings.</summary>
		USE_EXISTING,
		/// <summary>Set by the data-set chooser; the stand-in gives it no behaviour of its own.</summary>
		BothMatchParent
	}
}
