// Stand-in for the maker's enum of where a value's unit is shown (the library can't be had):
// beside the value on a label, or appended to the text in the box.
namespace utilUIDotNet
{
	public enum UnitDisplayType { OnLabel, InTextBox }
}
