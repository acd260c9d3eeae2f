/*
 * Converts depths kept in meters to and from feet and fathoms, and formats them for display.
 * GetString gets the number from ConvertFromMeters and the label from its own switch, so the two
 * switches must cover the same cases. Any DepthUnit not listed falls through to plain meters in
 * both.
 */
using System.Globalization;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    /// <summary>
    /// Depths are stored in meters.
    /// </summary>
    public class DepthConverter : IDepthConverter
    {
        private const double MetersPerFoot = 0.3048;
        /// <summary>
        /// A fathom is six feet: 6 × 0.3048 = 1.8288.
        /// </summary>
        private const double MetersPerFathom = 1.8288;

        public double FeetToMeters(double feet) => feet * MetersPerFoot;

        public double MetersToFeet(double meters) => meters / MetersPerFoot;

        public double FathomToMeters(double feet) => feet * MetersPerFathom;

        public double MetersToFathom(double meters) => meters / MetersPerFathom;

        /// <summary>
        /// Any unit that is not matched, meters included, returns the value unchanged. For example,
        /// 3.81 m as Feet gives 12.5.
        /// </summary>
        public double ConvertFromMeters(DepthUnit scale, double value) => scale switch
        {
            DepthUnit.Feet => MetersToFeet(value),
            DepthUnit.Fathom => MetersToFathom(value),
            _ => value
        };

        /// <summary>
        /// One decimal with the unit, e.g. "12.5 ft".
        /// </summary>
        public string GetString(DepthUnit scale, double value)
            => string.Format(CultureInfo.InvariantCulture, "{0:0.#} {1}", ConvertFromMeters(scale, value), scale switch
            {
                DepthUnit.Feet => "ft",
                DepthUnit.Fathom => "fathoms",
                _ => "m"
            });
    }
}
