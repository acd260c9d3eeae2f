using System.Globalization;

namespace RenvaRex.Core.Converters.UnitConversion
{
    /// <summary>
    /// Number formatting shared by the converters: invariant culture, trailing zeros dropped.
    /// </summary>
    internal static class UnitFormat
    {
        public static string Number(double value, int decimalPlaces)
        {
            var format = decimalPlaces > 0 ? "0." + new string('#', decimalPlaces) : "0";
            return value.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The whole units in value, rounded down. Noise below a millionth is dropped first, so a
        /// value converted there and back (2.54 * 7 / 2.54 = 6.9999...) keeps its whole units.
        /// </summary>
        public static int Whole(double value)
        {
            return (int)Math.Floor(Math.Round(value, 6));
        }
    }
}
