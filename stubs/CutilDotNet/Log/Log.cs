// Stand-in for the maker's logging namespace (the library can't be had). The input assistant imports
// the namespace but calls nothing of it, so it holds no members.
namespace CutilDotNet.Log
{
	internal static class Log
	{
	}
}
