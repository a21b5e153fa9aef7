// Stand-in for the maker's CutilDotNet string helpers (the library can't be had): only the members cadUIDotNet uses.
using System;
using System.Globalization;

namespace CutilDotNet.Helper
{
	public static class StringHelper
	{
		/// <summary>Reads a date written as yyyy-MM-dd.</summary>
		public static bool StringToDateTimeWithCulture(string text, out DateTime date)
		{
			return DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
		}
	}
}
