// Stand-in for the maker's 3D point type (the library can't be had): only the members cadUIDotNet uses.
// A point of three float coordinates, compared by value.
namespace CutilDotNet.Types
{
	public struct Point3DF
	{
		public Point3DF(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public float X { get; }
		public float Y { get; }
		public float Z { get; }
	}
}
