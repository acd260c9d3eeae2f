/*
 * Turns an area value into text made of the number, "sq" and the unit name, for nautical miles,
 * miles or kilometers, using the injected distance converter for the scaling.
 */
using RenvaRex.Core.Converters.UnitConversion;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Converters.SubViewItemConverters
{
    /// <summary>
    /// Formats an area figure with one unit label. An unknown unit gives "?".
    /// </summary>
    public class SubitemAreaConverter
    {

        /// <summary>
        /// Supplies the meter conversions, which DisplayValue uses in every case except the "?"
        /// fallback.
        /// </summary>
        IDistanceConverter _distanceConverter;

        public SubitemAreaConverter( IDistanceConverter distanceConverter)
        {
            _distanceConverter = distanceConverter;
        }

        public string DisplayValue(DistanceUnit scale, double valueInMeters)
        {
            switch(scale)
            {
                case DistanceUnit.NauticalMiles:
                    // "0.#" keeps at most one decimal, so 2.46 shows as "2.5" and 3.0 as "3".
                    return string.Format("{0:0.#} sq {1}", _distanceConverter.MetersToNauticalMiles(_distanceConverter.MetersToNauticalMiles(valueInMeters)), DistanceUnit.NauticalMiles.ToDistanceName());
                case DistanceUnit.Miles:
                    return string.Format("{0:0.#} sq {1}", _distanceConverter.MetersToMiles(_distanceConverter.MetersToMiles(valueInMeters)), DistanceUnit.Miles.ToDistanceName());
                // Each case passes the value through the same meter conversion twice, so a plain
                // linear factor is applied two times, as an area needs; with a 1/1000 kilometer
                // factor, 2,000,000 becomes 2000 and then 2.
                case DistanceUnit.Kilometers:
                    return string.Format("{0:0.#} sq {1}", _distanceConverter.MetersToKiloMeters(_distanceConverter.MetersToKiloMeters(valueInMeters)), DistanceUnit.Kilometers.ToDistanceName());
                default:
                    return "?";
            }
        }
    }
}
