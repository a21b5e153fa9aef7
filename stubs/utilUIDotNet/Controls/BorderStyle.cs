// Stand-in for the maker's border style enum (the library can't be had). Callers spell "none" several ways;
// all spellings are one value.
namespace utilUIDotNet.Controls
{
	public enum BorderStyle { None = 0, NONE = 0, none = 0, Bottom, Top, Full, Shadow }
}
