/*
 * Converts flow volumes kept in cubic meters to cubic feet or cubic inches and formats them,
 * choosing the unit from a LengthUnit rather than a volume unit. ConvertFromCubicMeters,
 * GetAbbreviation and GetAcronym switch on the same cases, so a new unit must be added to all
 * three or its number and label will disagree. Unlisted units fall back to cubic meters.
 */
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    /// <summary>
    /// Volumes (water flow per second) are stored in cubic meters. Feet units use cubic feet,
    /// inches cubic inches, metric cubic meters.
    /// </summary>
    public class VolumeConverter : IVolumeConverter
    {
        private const double CubicInchesPerCubicMeter = 61023.7440947;
        private const double CubicFeetPerCubicMeter = 35.3146667215;

        public double CubicMetersToCubicInches(double meters) => meters * CubicInchesPerCubicMeter;

        public double CubicMetersToCubicFeet(double meters) => meters * CubicFeetPerCubicMeter;

        public double ConvertFromCubicMeters(LengthUnit scale, double value) => scale switch
        {
            LengthUnit.Feet or LengthUnit.FeetInches => CubicMetersToCubicFeet(value),
            LengthUnit.Inches => CubicMetersToCubicInches(value),
            _ => value
        };

        public string GetAbbreviation(LengthUnit scale) => scale switch
        {
            LengthUnit.Feet or LengthUnit.FeetInches => "ft³",
            LengthUnit.Inches => "in³",
            _ => "m³"
        };

        /// <summary>
        /// Gives the flow-rate labels for the same units. For example, Feet gives "cfs" where
        /// GetAbbreviation gives "ft³".
        /// </summary>
        public string GetAcronym(LengthUnit scale) => scale switch
        {
            LengthUnit.Feet or LengthUnit.FeetInches => "cfs",
            LengthUnit.Inches => "cis",
            _ => "cms"
        };

        /// <summary>
        /// For example, 0.5 m³ with Feet gives 17.657 ft³, shown as "17.7 ft³".
        /// </summary>
        public string GetString(LengthUnit scale, double value, int decimals = 1)
            => $"{UnitFormat.Number(ConvertFromCubicMeters(scale, value), decimals)} {GetAbbreviation(scale)}";
    }
}
