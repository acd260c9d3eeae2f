/*
 * Lists hazard kinds, each with an EnumDisplay key for its text. Values are explicit and run from
 * 1 to 7, so the default 0 names no hazard, and reordering the lines leaves stored values
 * unchanged.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum SafetyHazardEnums
    {
        [EnumDisplay(Display = "SafetyHazard_SubmergedObject")]
        SubmergedObject = 1,

        [EnumDisplay(Display = "SafetyHazard_FloatingObject")]
        FloatingObject = 2,

        [EnumDisplay(Display = "SafetyHazard_Waves")]
        Waves = 3,

        [EnumDisplay(Display = "SafetyHazard_Weather")]
        Weather = 4,

        [EnumDisplay(Display = "SafetyHazard_RedTide")]
        RedTide = 5,

        [EnumDisplay(Display = "SafetyHazard_JellyFish")]
        JellyFish = 6,

        [EnumDisplay(Display = "SafetyHazard_AlgalBloom")]
        AlgalBloom = 7
    }
}
