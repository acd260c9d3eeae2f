using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    /// <summary>
    /// Lengths (water levels and the like) are stored in meters. Feet-and-inches shows feet and
    /// whole inches; inches shows inches.
    /// </summary>
    public class LengthConverter : ILengthConverter
    {
        private const double MetersPerInch = 0.0254;
        private const double MetersPerFoot = 0.3048;

        public double MetersToInches(double meters) => meters / MetersPerInch;

        public int MetersToFullFeet(double meters) => UnitFormat.Whole(meters / MetersPerFoot);

        /// <summary>
        /// Tenths of a foot left after the whole feet, 0 to 9.
        /// </summary>
        public int MetersToTenthFoot(double meters)
            => UnitFormat.Whole((meters / MetersPerFoot - MetersToFullFeet(meters)) * 10);

        public double ConvertFromMeters(LengthUnit scale, double value) => scale switch
        {
            LengthUnit.Feet or LengthUnit.FeetInches => value / MetersPerFoot,
            LengthUnit.Inches => MetersToInches(value),
            _ => value
        };

        public string GetAbbreviation(LengthUnit scale) => scale switch
        {
            LengthUnit.Feet or LengthUnit.FeetInches => "ft",
            LengthUnit.Inches => "in",
            _ => "m"
        };

        public string GetString(LengthUnit scale, double value, int decimalPlaces = 1)
        {
            if (scale == LengthUnit.FeetInches)
            {
                var totalInches = (int)Math.Round(MetersToInches(value));
                return $"{totalInches / 12}' {totalInches % 12}\"";
            }

            return $"{UnitFormat.Number(ConvertFromMeters(scale, value), decimalPlaces)} {GetAbbreviation(scale)}";
        }

        /// <summary>
        /// A record length in the user's unit, with the other system's value in brackets when
        /// displayBothUnits is set, e.g. "45.5 in (115.6 cm)". A given inches value is used as
        /// recorded instead of converting the centimeters.
        /// </summary>
        public string GetRecordString(LengthUnit scale, decimal centimeters, decimal? inches = null, bool displayBothUnits = true)
        {
            var inchValue = (double)(inches ?? centimeters / 2.54m);
            var metric = $"{UnitFormat.Number((double)centimeters, 1)} cm";
            var imperial = $"{UnitFormat.Number(inchValue, 1)} in";

            if (scale == LengthUnit.MetersCentimeter)
                return displayBothUnits ? $"{metric} ({imperial})" : metric;

            return displayBothUnits ? $"{imperial} ({metric})" : imperial;
        }
    }
}
