/*
 * Declares one parameterless Create method per converter interface, so code that is handed only
 * this factory can still get every converter. Each method returns its own interface type, so
 * adding a converter means adding a method here and in every implementation.
 */
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.UnitConversion
{
    /// <summary>
    /// Used for injecting converters into areas where Mvx doesn't inject
    /// </summary>
    public interface IUnitConversionFactory
    {
        IAirPressureConverter CreateAirPressureConverter();

        ISizeConverter CreateSizeConverter();

        IDepthConverter CreateDepthConverter();

        IDistanceConverter CreateDistanceConverter();

        IAreaConverter CreateAreaConverter();

        ILengthConverter CreateLengthConverter();

        ITemperatureConverter CreateTemperatureConverter();

        /// <summary>
        /// The slow-speed and speed converters are separate entries: going by their declarations,
        /// the first works from metres per second and the second from kilometres per hour.
        /// </summary>
        ISlowSpeedConverter CreateSlowSpeedConverter();
        IWeightConverter CreateWeightConverter();
        ISpeedConverter CreateSpeedConverter();

        IVolumeConverter CreateVolumeConverter();

        ILocationConverter CreateLocationConverter();

    }
}
