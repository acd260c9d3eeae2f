/*
 * Lists the kinds of place a location can be, each tagged with an EnumDisplay key that names its
 * display text. Values start at 1, so default(LocationTypes) is 0 and matches no member.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum LocationTypes
    {
        [EnumDisplay(Display = "LocationType_Pier")]
        Pier = 1,

        [EnumDisplay(Display = "LocationType_Jetty")]
        Jetty = 2,

        [EnumDisplay(Display = "LocationType_Bridge")]
        Bridge = 3,

        [EnumDisplay(Display = "LocationType_OpenWater")]
        OpenWater = 4,

        [EnumDisplay(Display = "LocationType_Beach")]
        Beach = 5,

        [EnumDisplay(Display = "LocationType_Sandbar")]
        Sandbar = 6,

        [EnumDisplay(Display = "LocationType_Shoreline")]
        Shoreline = 7
    }
}
