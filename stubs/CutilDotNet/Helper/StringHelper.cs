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

		/// <summary>The list separator of the current culture (";" where the comma is the decimal separator).</summary>
		public static string GetListSeparator()
		{
			return CultureInfo.CurrentCulture.TextInfo.ListSeparator;
		}

		/// <summary>The number in the current culture with decPlaces decimals (-1: as many as it has) and at least minIntDigits integer digits.</summary>
		public static string DoubleToString(double value, int minIntDigits, int decPlaces)
		{
			string decimals = decPlaces < 0 ? new string('#', 15) : new string('0', decPlaces);
			return value.ToString(new string('0', Math.Max(1, minIntDigits)) + "." + decimals, CultureInfo.CurrentCulture);
		}

		/// <summary>Reads a number tolerantly: "." and "," are both taken as the decimal separator. Text that holds no number gives 0 and false.</summary>
		public static bool StringToDoubleTol(string text, out double value)
		{
			return double.TryParse((text ?? "").Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		/// <summary>The decimal separator of the current culture.</summary>
		public static string GetDecimalSeparator()
		{
			return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
		}

		/// <summary>Reads a number written in the current culture; other text gives 0 and false.</summary>
		public static bool StringToDouble(string text, out double value)
		{
			return double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
		}

		public static string IntToString(int value)
		{
			return value.ToString(CultureInfo.CurrentCulture);
		}

		/// <summary>Reads a whole number (blanks around it allowed); other text gives 0 and false.</summary>
		public static bool StringToInt(string text, out int value)
		{
			return int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out value);
		}
	}
}
