/*
 * Hands out the unit converters behind their interfaces, so callers depend on IDepthConverter and
 * the like rather than on the concrete classes. Each Create method builds a new instance on every
 * call, and the factory neither caches nor shares them.
 */
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    /// <summary>
    /// Creates the unit converters; each call gives a new, stateless converter.
    /// </summary>
    public class UnitConversionFactory : IUnitConversionFactory
    {
        public IAirPressureConverter CreateAirPressureConverter() => new AirPressureConverter();

        /// <summary>
        /// The size converter works from centimeters, unlike the length converter, which works from
        /// meters.
        /// </summary>
        public ISizeConverter CreateSizeConverter() => new SizeConverter();

        public IDepthConverter CreateDepthConverter() => new DepthConverter();

        public IDistanceConverter CreateDistanceConverter() => new DistanceConverter();

        public IAreaConverter CreateAreaConverter() => new AreaConverter();

        public ILengthConverter CreateLengthConverter() => new LengthConverter();

        public ITemperatureConverter CreateTemperatureConverter() => new TemperatureConverter();

        public ISlowSpeedConverter CreateSlowSpeedConverter() => new SlowSpeedConverter();

        public IWeightConverter CreateWeightConverter() => new WeightConverter();

        public ISpeedConverter CreateSpeedConverter() => new SpeedConverter();

        public IVolumeConverter CreateVolumeConverter() => new VolumeConverter();

        public ILocationConverter CreateLocationConverter() => new LocationConverter();
    }
}
