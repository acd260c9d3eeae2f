/*
 * Declares conversions between metres per second and miles per hour, kilometres per hour, knots
 * and feet per second, with string formatting for two unit enums.
 */
using RenvaRex.Core.Utilities;
namespace RenvaRex.Core.Converters.UnitConversion
{
    public interface ISlowSpeedConverter
    {
        double MPHtoMeterPerSecond(double mph);

        double MeterPerSecondToMPH(double meterPerSecond);


        double KMPerHourtoMeterPerSecond(double kmh);

        double MeterPerSecondToKPH(double meterPerSecond);

        double KnottoMeterPerSecond(double knot);

        double MeterPerSecondToKnot(double meterPerSecond);

        double MeterPerSecondToFeetPerSecond(double meterPerSecond);

        double FeetPerSecondToMeterPerSecond(double footPerSecond);

        /// <summary>
        /// The two GetString overloads differ only in the enum type, so the argument's type picks
        /// the overload at compile time.
        /// </summary>
        string GetString(WaterCurrentUnit scale, double value);
        string GetString(SpeedUnit scale, double value);
    }
}
