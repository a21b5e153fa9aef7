// Stand-in for the maker's constants namespace (the library can't be had). The property data files
// import the namespace but use nothing of it, so it holds no members.
namespace CutilDotNet.Constants
{
	internal static class Constants
	{
	}
}
