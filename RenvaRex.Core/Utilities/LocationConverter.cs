/*
 * Converts coordinates between signed decimal degrees and DD, DDM and DMS. Parsing reads the
 * unsigned numbers with NumberRegex and takes the sign from a leading minus or an S/W letter.
 * Formatting turns the absolute value into a whole count of the smallest unit shown, then divides
 * it down, so rounding never shows 60 minutes or seconds. The direction letter always comes from
 * the sign, never from the value's size.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Utilities
{
	/// <summary>
	/// Converts coordinates between decimal degrees and the DD, DDM and DMS display formats. South
	/// and west are negative.
	/// </summary>
	public class LocationConverter : ILocationConverter
	{
		/// <summary>
		/// Chooses N/S or E/W as the letter for a value.
		/// </summary>
		public enum CoordinateType
		{
			Latitude,
			Longitude
		}

		/// <summary>
		/// Matches digits with an optional decimal part after a dot or comma; there is no sign, so
		/// minus is handled apart from it.
		/// </summary>
		private static readonly Regex NumberRegex = new Regex(@"\d+(?:[.,]\d+)?", RegexOptions.Compiled);

		/// <summary>
		/// -12.5 as a latitude gives 12.5 and S.
		/// </summary>
		public FormattedCoordinate DoubleToDD(double value, CoordinateType coordinateType)
			=> new FormattedCoordinate { Degrees = Math.Abs(value), Direction = GetDirection(value, coordinateType) };

		public FormattedCoordinate DoubleToDDM(double value, CoordinateType coordinateType)
		{
			// Counted in thousandths of a minute, the precision shown, so rounding carries into the
			// degrees instead of showing 60 minutes.
			var thousandths = (long)Math.Round(Math.Abs(value) * 60000);
			// 40.51 gives 2430600 thousandths: 2430600 / 60000 = 40 degrees and 30600 / 1000 =
			// 30.6 minutes.
			return new FormattedCoordinate
			{
				Degrees = thousandths / 60000,
				Minutes = thousandths % 60000 / 1000.0,
				Direction = GetDirection(value, coordinateType)
			};
		}

		public FormattedCoordinate DoubleToDMS(double value, CoordinateType coordinateType)
		{
			// Counted in tenths of a second, the precision shown, so rounding carries into the minutes
			// and degrees instead of showing 60 seconds.
			var tenths = (long)Math.Round(Math.Abs(value) * 36000);
			// 40.51 gives 1458360 tenths: 40 degrees, 18360 / 600 = 30 whole minutes, and 1458360
			// % 600 = 360, or 36.0 seconds.
			return new FormattedCoordinate
			{
				Degrees = tenths / 36000,
				Minutes = tenths % 36000 / 600,
				Seconds = tenths % 600 / 10.0,
				Direction = GetDirection(value, coordinateType)
			};
		}

		public double DMSToDouble(string dmsCoordinate, string direction, CoordinateType coordinateType)
		{
			// Missing numbers read as 0 and extra ones are ignored, so "40 30" is 40° 30' 0".
			var parts = ReadNumbers(dmsCoordinate);
			return DMSToDouble(parts.ElementAtOrDefault(0), parts.ElementAtOrDefault(1), parts.ElementAtOrDefault(2), direction, coordinateType);
		}

		/// <summary>
		/// 40 + 30/60 + 36/3600 = 40.51, and direction S makes it -40.51.
		/// </summary>
		public double DMSToDouble(double degrees, double minutes, double seconds, string direction, CoordinateType coordinateType)
			=> ApplyDirection(degrees + minutes / 60 + seconds / 3600, direction);

		public double DDMToDouble(string ddmCoordinate, string direction, CoordinateType coordinateType)
		{
			var parts = ReadNumbers(ddmCoordinate);
			return DDMToDouble(parts.ElementAtOrDefault(0), parts.ElementAtOrDefault(1), direction, coordinateType);
		}

		public double DDMToDouble(double degrees, double minutes, string direction, CoordinateType coordinateType)
			=> ApplyDirection(degrees + minutes / 60, direction);

		public double DDToDouble(double degrees, string direction, CoordinateType coordinateType)
			=> ApplyDirection(degrees, direction);

		/// <summary>
		/// Text with no number reads as 0.
		/// </summary>
		public double DDToDouble(string ddCoordinate, string direction, CoordinateType coordinateType)
			=> DDToDouble(ReadNumbers(ddCoordinate).FirstOrDefault(), direction, coordinateType);

		/// <summary>
		/// DD "40.51000° N", DDM "40° 30.600' N", DMS "40° 30' 36.0\" N".
		/// </summary>
		public string GetString(CoordinateUnit unit, CoordinateType coordinateType, double value)
		{
			// Any unit other than DMS or DDM is shown as DD. InvariantCulture keeps the dot as the
			// decimal separator whatever the device culture.
			switch (unit)
			{
				case CoordinateUnit.DMS:
					var dms = DoubleToDMS(value, coordinateType);
					return string.Format(CultureInfo.InvariantCulture, "{0:0}° {1:0}' {2:0.0}\" {3}", dms.Degrees, dms.Minutes, dms.Seconds, dms.Direction);
				case CoordinateUnit.DDM:
					var ddm = DoubleToDDM(value, coordinateType);
					return string.Format(CultureInfo.InvariantCulture, "{0:0}° {1:0.000}' {2}", ddm.Degrees, ddm.Minutes, ddm.Direction);
				default:
					var dd = DoubleToDD(value, coordinateType);
					return string.Format(CultureInfo.InvariantCulture, "{0:0.00000}° {1}", dd.Degrees, dd.Direction);
			}
		}

		public string GetString(CoordinateUnit unit, double latitude, double longitude)
			=> $"{GetString(unit, CoordinateType.Latitude, latitude)}, {GetString(unit, CoordinateType.Longitude, longitude)}";

		public string GetString(CoordinateUnit unit, Coordinate coordinate)
			=> coordinate == null ? null : GetString(unit, coordinate.Latitude, coordinate.Longitude);

		/// <summary>
		/// A null point, or a point missing either value, gives null.
		/// </summary>
		public string GetString(CoordinateUnit unit, Point point)
			=> point?.Latitude == null || point.Longitude == null ? null : GetString(unit, point.Latitude.Value, point.Longitude.Value);

		/// <summary>
		/// Reads "45.1, -93.2", "45.1 N 93.2 W", "45 6.0 N, 93 12.0 W" or "45 6 0 N 93 12 0 W" (one
		/// number per part is DD, two DDM, three DMS). Returns null when the text is not a valid
		/// coordinate.
		/// </summary>
		public Coordinate Parse(string str)
		{
			if (string.IsNullOrWhiteSpace(str))
				return null;

			// Degree, minute and second marks become spaces so only numbers, letters and
			// separators remain; upper case lets direction letters match.
			var text = str.Trim().ToUpperInvariant()
				.Replace('°', ' ').Replace('\'', ' ').Replace('"', ' ').Replace('′', ' ').Replace('″', ' ');

			string first, second;
			// With no comma, the first direction letter splits the text after it unless it is the
			// last character: "45.1 N 93.2 W" becomes "45.1 N" and " 93.2 W".
			var direction = Regex.Match(text, "[NSEW]");
			// Exactly one comma is taken as the separator; any other count returns null.
			if (text.Contains(','))
			{
				var halves = text.Split(',');
				if (halves.Length != 2)
					return null;
				(first, second) = (halves[0], halves[1]);
			}
			else if (direction.Success && direction.Index < text.Length - 1)
			{
				(first, second) = (text.Substring(0, direction.Index + 1), text.Substring(direction.Index + 1));
			}
			else
			{
				// Otherwise two whitespace-separated tokens are needed, as in "45.1 -93.2".
				var tokens = text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (tokens.Length != 2)
					return null;
				(first, second) = (tokens[0], tokens[1]);
			}

			var a = ParsePart(first);
			var b = ParsePart(second);
			if (a == null || b == null)
				return null;

			// A part marked E or W is the longitude, whichever comes first.
			var (latitude, longitude) = a.Value.isLongitude || b.Value.isLatitude ? (b.Value.value, a.Value.value) : (a.Value.value, b.Value.value);
			// Latitude must lie within ±90 and longitude within ±180.
			if (Math.Abs(latitude) > 90 || Math.Abs(longitude) > 180)
				return null;

			return new Coordinate(latitude, longitude);
		}

		private (double value, bool isLatitude, bool isLongitude)? ParsePart(string part)
		{
			var direction = Regex.Match(part, "[NSEW]");
			var numbers = ReadNumbers(part);
			// More than three numbers, or any character other than N, S, E, W, digits, whitespace,
			// dot, plus and minus, rejects the part.
			if (numbers.Length == 0 || numbers.Length > 3 || Regex.IsMatch(part, @"[^NSEW\d\s.+-]"))
				return null;

			// "45 6.0 N" gives 45 + 6/60 = 45.1.
			var value = numbers[0] + numbers.ElementAtOrDefault(1) / 60 + numbers.ElementAtOrDefault(2) / 3600;
			if (part.TrimStart().StartsWith("-"))
				value = -value;
			// S or W forces the value negative; N or E keeps any sign from a leading minus, so
			// "-45 N" stays -45.
			if (direction.Success)
				value = ApplyDirection(value, direction.Value);

			// Both flags are false when the part has no letter, and the parts then stay in the
			// order given.
			return (value, direction.Success && (direction.Value == "N" || direction.Value == "S"),
				direction.Success && (direction.Value == "E" || direction.Value == "W"));
		}

		/// <summary>
		/// A decimal comma is turned into a dot before parsing, so "40,5" reads as 40.5.
		/// </summary>
		private static double[] ReadNumbers(string text)
			=> text == null
				? Array.Empty<double>()
				: NumberRegex.Matches(text).Select(m => double.Parse(m.Value.Replace(',', '.'), CultureInfo.InvariantCulture)).ToArray();

		private static double ApplyDirection(double value, string direction)
		{
			var d = direction?.Trim().ToUpperInvariant();
			// Any other direction, including null or empty, returns the value unchanged.
			return d == "S" || d == "W" ? -Math.Abs(value) : value;
		}

		/// <summary>
		/// Zero is shown as N or E.
		/// </summary>
		private static string GetDirection(double value, CoordinateType coordinateType)
			=> coordinateType == CoordinateType.Latitude ? (value < 0 ? "S" : "N") : (value < 0 ? "W" : "E");
	}
}
