/*
 * Kinds of tide location; the values skip from 1 to 11, 12 and 14.
 */
namespace RenvaRex.Core.Models.Forecast
{
    public enum TideLocationType
    {
        Coordinates = 0,

        BodyOfWater = 1,

        Buoy = 11,

        Gauge = 12,

        Places = 14,
    }
}
