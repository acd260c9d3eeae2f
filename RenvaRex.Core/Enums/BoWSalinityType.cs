/*
 * Salinity kinds with explicit values 1 to 4 and EnumDisplay strings; Unknown is a real member
 * with value 4, distinct from the default 0.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum BoWSalinityType
    {
        [EnumDisplay(Display = "BoWSalinity_Fresh_Water")]
        FreshWater = 1,

        [EnumDisplay(Display = "BoWSalinity_Salt_Water")]
        SaltWater = 2,

        [EnumDisplay(Display = "BoWSalinity_Brackish")]
        Brackish = 3,

        [EnumDisplay(Display = "BoWSalinity_Unknown")]
        Unknown = 4

    }
}
