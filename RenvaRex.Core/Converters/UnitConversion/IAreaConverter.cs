/*
 * Contract for converting meter values into other distance units, acres into meters, and
 * formatting a value in a chosen DistanceUnit.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    public interface IAreaConverter
    {
        double MetersToMiles(double kms);

        double MetersToNauticalMiles(double miles);

        double MetersToKiloMeters(double miles);

        string GetString(DistanceUnit scale, double value, int decimalPlaces = 1);

        double AcresToMeters(double acres);
    }
}
