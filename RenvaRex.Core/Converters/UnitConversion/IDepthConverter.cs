/*
 * Declares conversions between metres and other depth units, each a double-to-double method with
 * metres on one side.
 */
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    public interface IDepthConverter
    {
        double FeetToMeters(double feet);

        double MetersToFeet(double meters);

        double FathomToMeters(double feet);

        double MetersToFathom(double meters);

        string GetString(DepthUnit scale, double value);

        /// <summary>
        /// Takes a value in metres and a target DepthUnit, and returns a double rather than the
        /// string that GetString returns.
        /// </summary>
        double ConvertFromMeters(DepthUnit scale, double value);
    }
}
