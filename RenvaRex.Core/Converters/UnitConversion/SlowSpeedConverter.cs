/*
 * Converts slow speeds kept in meters per second to and from miles per hour, kilometers per hour,
 * knots and feet per second, and formats them with one decimal. Two GetString overloads serve two
 * unit enums. WaterCurrentUnit falls back to km/h for unlisted values, while SpeedUnit falls back
 * to m/s. Both go through the private Format, so all output shares one number style.
 */
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    /// <summary>
    /// Slow speeds (water currents, bait speed, wind on the map) are stored in meters per second.
    /// </summary>
    public class SlowSpeedConverter : ISlowSpeedConverter
    {
        /// <summary>
        /// This factor is exact, since a mile is 1609.344 m: 1609.344 / 3600 = 0.44704.
        /// </summary>
        private const double MetersPerSecondPerMph = 0.44704;
        /// <summary>
        /// One km/h is 1000 m in 3600 s, which is why the value is divided by 3.6.
        /// </summary>
        private const double MetersPerSecondPerKph = 1 / 3.6;
        /// <summary>
        /// A knot is one nautical mile (1852 m) per hour, about 0.5144 m/s. The 1852.0 keeps this a
        /// floating-point division; 1852 / 3600 in integers would be 0.
        /// </summary>
        private const double MetersPerSecondPerKnot = 1852.0 / 3600;
        private const double MetersPerFoot = 0.3048;

        public double MPHtoMeterPerSecond(double mph) => mph * MetersPerSecondPerMph;

        public double MeterPerSecondToMPH(double meterPerSecond) => meterPerSecond / MetersPerSecondPerMph;

        public double KMPerHourtoMeterPerSecond(double kmh) => kmh * MetersPerSecondPerKph;

        public double MeterPerSecondToKPH(double meterPerSecond) => meterPerSecond / MetersPerSecondPerKph;

        public double KnottoMeterPerSecond(double knot) => knot * MetersPerSecondPerKnot;

        public double MeterPerSecondToKnot(double meterPerSecond) => meterPerSecond / MetersPerSecondPerKnot;

        public double MeterPerSecondToFeetPerSecond(double meterPerSecond) => meterPerSecond / MetersPerFoot;

        public double FeetPerSecondToMeterPerSecond(double footPerSecond) => footPerSecond * MetersPerFoot;

        public string GetString(WaterCurrentUnit scale, double value) => scale switch
        {
            WaterCurrentUnit.MPH => Format(MeterPerSecondToMPH(value), "mph"),
            WaterCurrentUnit.Knots => Format(MeterPerSecondToKnot(value), "kn"),
            WaterCurrentUnit.MetersPerSecond => Format(value, "m/s"),
            _ => Format(MeterPerSecondToKPH(value), "km/h")
        };

        public string GetString(SpeedUnit scale, double value) => scale switch
        {
            SpeedUnit.MilesPerHour => Format(MeterPerSecondToMPH(value), "mph"),
            SpeedUnit.KilometersPerHour => Format(MeterPerSecondToKPH(value), "km/h"),
            SpeedUnit.Knots => Format(MeterPerSecondToKnot(value), "kn"),
            SpeedUnit.FeetPerSecond => Format(MeterPerSecondToFeetPerSecond(value), "ft/s"),
            _ => Format(value, "m/s")
        };

        /// <summary>
        /// For example, 1 m/s as MPH is 2.2369..., shown as "2.2 mph".
        /// </summary>
        private static string Format(double value, string unit) => $"{UnitFormat.Number(value, 1)} {unit}";
    }
}
