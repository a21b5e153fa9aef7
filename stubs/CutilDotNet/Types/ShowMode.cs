// Stand-in for the maker's enum of the input assistant's display modes (the library can't be had):
// the values cadUIDotNet uses. Each names the rows shown (x, y, z, distance, angle, bottom/top, info).
namespace CutilDotNet.Types
{
	public enum ShowMode { None, Cartesian, CartesianPolar, Cartesian3D, Cartesian3DAndDistance, Polar, Distance, Radius, Angle, Bottom, Top, Info }
}
