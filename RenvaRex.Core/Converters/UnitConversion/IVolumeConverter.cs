/*
 * Declares cubic-metre conversions and string helpers that are keyed by LengthUnit rather than by
 * a volume enum.
 */
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    public interface IVolumeConverter
    {
        double CubicMetersToCubicInches(double meters);

        double CubicMetersToCubicFeet(double meters);

        /// <summary>
        /// decimals defaults to 1 when it is omitted; GetAbbreviation and GetAcronym both map a
        /// LengthUnit to a string.
        /// </summary>
        string GetString(LengthUnit scale, double value, int decimals = 1);
        string GetAbbreviation(LengthUnit scale);

        double ConvertFromCubicMeters(LengthUnit scale, double value);

        string GetAcronym(LengthUnit scale);

    }
}
