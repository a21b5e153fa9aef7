// Stand-in for the maker's CutilDotNet extension methods (the library can't be had): only the members cadUIDotNet uses.
namespace CutilDotNet.Extensions
{
	public static class ControlExtensions
	{
	}
}
