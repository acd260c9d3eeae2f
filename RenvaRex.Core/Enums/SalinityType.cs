/*
 * Lists water salinity kinds with display keys. Values start at 1, so the default 0 matches none.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
	public enum SalinityType
	{
        [EnumDisplay(Display = "Water_Type_FreshWater")]
        FreshWater = 1,

        [EnumDisplay(Display = "Water_Type_SaltWater")]
        SaltWater = 2,

        [EnumDisplay(Display = "Water_Type_Brackish")]
        Brackish = 3,
    }
}
