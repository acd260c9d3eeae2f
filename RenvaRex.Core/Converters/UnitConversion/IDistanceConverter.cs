/*
 * Declares double-to-double conversions between metres and miles, nautical miles, kilometres, feet
 * and fathoms, each pair with metres on one side, plus a unit-driven string formatter.
 */
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    public interface IDistanceConverter
    {
        double MilesToMeters(double miles);
        double MetersToMiles(double kms);

        double NauticalMilesToMeters(double nauticalMiles);

        double MetersToNauticalMiles(double miles);

        double KilometersToMeters(double kiloMeters);

        double MetersToKiloMeters(double miles);

        double FeetToMeters(double feet);

        double MetersToFeet(double meters);

        double FathomToMeters(double feet);

        double MetersToFathom(double meters);

        /// <summary>
        /// decimalPlaces defaults to 1, so a caller that passes only the scale and value gets the
        /// one-decimal form.
        /// </summary>
        string GetString(DistanceUnit scale, double value, int decimalPlaces = 1);


    }
}
