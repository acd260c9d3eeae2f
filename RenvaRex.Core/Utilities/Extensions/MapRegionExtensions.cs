/*
 * Builds a bounding-box query string from a map region, sending Long1 and Lat1 as the minimums and
 * Long2 and Lat2 as the maximums, with no reordering.
 */
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.Utilities.Extensions;
public static class MapRegionExtensions
{
    public static string ToBoxQueryString(this MapRegion mapRegion)
    {
        // Invariant culture keeps "." as the decimal mark; under a comma locale, 12.5 would
        // otherwise be written as "12,5".
        var numberFormat = System.Globalization.CultureInfo.InvariantCulture;
        return $"LngMin={mapRegion.Long1.ToString(numberFormat)}&LngMax={mapRegion.Long2.ToString(numberFormat)}&LatMin={mapRegion.Lat1.ToString(numberFormat)}&LatMax={mapRegion.Lat2.ToString(numberFormat)}";
    }
}
