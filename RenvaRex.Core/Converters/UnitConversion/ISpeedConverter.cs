/*
 * Declares speed conversions whose inputs are all named in kilometres per hour, plus formatting
 * and a SpeedUnit-driven conversion from that same base unit.
 */
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    public interface ISpeedConverter
    {
        double KilometerPerHourToMilesPerHour(double speed);

        double KilometerPerHourToMetersPerSecond(double speed);

        double KilometerPerHourToKnots(double speed);

        double KilometerPerHourToFeetPerSecond(double speed);

        string GetString(SpeedUnit scale, double value);

        double ConvertFromKilometersPerHour(SpeedUnit scale, double value);
    }
}
