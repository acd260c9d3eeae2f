using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    /// <summary>
    /// Areas are stored in square meters; results are in the square of the named unit.
    /// </summary>
    public class AreaConverter : IAreaConverter
    {
        private const double SquareMetersPerSquareMile = 2589988.110336;
        private const double SquareMetersPerSquareNauticalMile = 3429904;
        private const double SquareMetersPerAcre = 4046.8564224;

        public double MetersToMiles(double kms) => kms / SquareMetersPerSquareMile;

        public double MetersToNauticalMiles(double miles) => miles / SquareMetersPerSquareNauticalMile;

        public double MetersToKiloMeters(double miles) => miles / 1000000;

        public double AcresToMeters(double acres) => acres * SquareMetersPerAcre;

        /// <summary>
        /// The area in the square of the unit, e.g. "12.5 sq mi".
        /// </summary>
        public string GetString(DistanceUnit scale, double value, int decimalPlaces = 1)
        {
            var (converted, unit) = scale switch
            {
                DistanceUnit.Miles => (MetersToMiles(value), "mi"),
                DistanceUnit.NauticalMiles => (MetersToNauticalMiles(value), "nm"),
                _ => (MetersToKiloMeters(value), "km")
            };
            return $"{UnitFormat.Number(converted, decimalPlaces)} sq {unit}";
        }
    }
}
