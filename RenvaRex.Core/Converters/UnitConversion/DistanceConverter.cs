/*
 * Converts distances kept in meters to and from miles, nautical miles, kilometers, feet and
 * fathoms, and formats them for display. GetString handles only miles, nautical miles and
 * kilometers, and shows any other DistanceUnit in kilometers. The feet and fathom methods are
 * plain conversion helpers with no display path here.
 */
using System.Globalization;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    /// <summary>
    /// Distances are stored in meters.
    /// </summary>
    public class DistanceConverter : IDistanceConverter
    {
        private const double MetersPerMile = 1609.344;
        private const double MetersPerNauticalMile = 1852;
        private const double MetersPerFoot = 0.3048;
        private const double MetersPerFathom = 1.8288;

        public double MilesToMeters(double miles) => miles * MetersPerMile;

        public double MetersToMiles(double kms) => kms / MetersPerMile;

        public double NauticalMilesToMeters(double nauticalMiles) => nauticalMiles * MetersPerNauticalMile;

        public double MetersToNauticalMiles(double miles) => miles / MetersPerNauticalMile;

        public double KilometersToMeters(double kiloMeters) => kiloMeters * 1000;

        public double MetersToKiloMeters(double miles) => miles / 1000;

        public double FeetToMeters(double feet) => feet * MetersPerFoot;

        public double MetersToFeet(double meters) => meters / MetersPerFoot;

        public double FathomToMeters(double feet) => feet * MetersPerFathom;

        public double MetersToFathom(double meters) => meters / MetersPerFathom;

        /// <summary>
        /// The distance in the unit with up to decimalPlaces decimals, e.g. "3.2 mi".
        /// </summary>
        public string GetString(DistanceUnit scale, double value, int decimalPlaces = 1)
        {
            // Choosing the number and its label in one tuple keeps them in step. For example, 5000
            // m as Miles gives 3.1068... with "mi".
            var (converted, unit) = scale switch
            {
                DistanceUnit.Miles => (MetersToMiles(value), "mi"),
                DistanceUnit.NauticalMiles => (MetersToNauticalMiles(value), "nm"),
                _ => (MetersToKiloMeters(value), "km")
            };
            // UnitFormat.Number uses invariant culture and drops trailing zeros. So 3.1068 with
            // one decimal reads "3.1 mi", and 2000 m in kilometers reads "2 km", not "2.0 km".
            return UnitFormat.Number(converted, decimalPlaces) + " " + unit;
        }
    }
}
