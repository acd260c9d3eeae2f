/*
 * Contract for turning meter lengths into inches, whole feet, tenths of a foot or any LengthUnit,
 * and for formatting lengths with their unit abbreviation.
 */
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    public interface ILengthConverter
    {
        double MetersToInches(double meters);

        int MetersToFullFeet(double meters);

        int MetersToTenthFoot(double meters);

        string GetString(LengthUnit scale, double value, int decimalPlaces = 1);

        double ConvertFromMeters(LengthUnit scale, double value);

        string GetAbbreviation(LengthUnit scale);

        /// <summary>
        /// Centimeters and the optional inches come in as decimal, not the double used by the rest
        /// of this contract.
        /// </summary>
        string GetRecordString(LengthUnit scale, decimal centimeters, decimal? inches = null, bool displayBothUnits = true);
    }
}
