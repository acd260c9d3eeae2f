/*
 * Lists spot kinds with display keys. The values are 1, 8 and 9, so casting any of 2 to 7 gives an
 * unnamed value.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum SpotTypes
    {
        [EnumDisplay(Display = "SpotTypes_FishingSpot")]
        FishingSpot = 1,

        [EnumDisplay(Display = "SpotTypes_Waypoint")]
        Waypoint = 8,

        [EnumDisplay(Display = "SpotTypes_DiveSpot")]
        DiveSpot = 9
    }
}
