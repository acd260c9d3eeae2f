/*
 * Converts wind speeds kept in kilometers per hour to meters per second, miles per hour, knots or
 * feet per second, and formats them rounded to whole units. Conversion runs one way only; nothing
 * here converts back to km/h. GetString takes the number from ConvertFromKilometersPerHour and the
 * label from its own switch, and unlisted units stay in km/h in both.
 */
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    /// <summary>
    /// Speeds (wind) are stored in kilometers per hour.
    /// </summary>
    public class SpeedConverter : ISpeedConverter
    {
        public double KilometerPerHourToMilesPerHour(double speed) => speed / 1.609344;

        public double KilometerPerHourToMetersPerSecond(double speed) => speed / 3.6;

        public double KilometerPerHourToKnots(double speed) => speed / 1.852;

        /// <summary>
        /// Converts through meters per second first. For example, 36 km/h / 3.6 = 10 m/s, and 10 /
        /// 0.3048 = 32.8 ft/s.
        /// </summary>
        public double KilometerPerHourToFeetPerSecond(double speed) => speed / 3.6 / 0.3048;

        public double ConvertFromKilometersPerHour(SpeedUnit scale, double value) => scale switch
        {
            SpeedUnit.MetersPerSecond => KilometerPerHourToMetersPerSecond(value),
            SpeedUnit.MilesPerHour => KilometerPerHourToMilesPerHour(value),
            SpeedUnit.Knots => KilometerPerHourToKnots(value),
            SpeedUnit.FeetPerSecond => KilometerPerHourToFeetPerSecond(value),
            _ => value
        };

        /// <summary>
        /// Whole units with the unit, e.g. "12 mph".
        /// </summary>
        public string GetString(SpeedUnit scale, double value)
            => $"{UnitFormat.Number(ConvertFromKilometersPerHour(scale, value), 0)} {scale switch
            {
                SpeedUnit.MetersPerSecond => "m/s",
                SpeedUnit.MilesPerHour => "mph",
                SpeedUnit.Knots => "kn",
                SpeedUnit.FeetPerSecond => "ft/s",
                _ => "km/h"
            }}";
    }
}
