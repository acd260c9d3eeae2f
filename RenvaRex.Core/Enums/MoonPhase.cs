/*
 * Splits the moon's phase, a fraction of a cycle from 0 to 1, into nine slices. Each member's
 * EnumRange gives the slice bounds and a default point inside it, and EnumDisplay gives its text
 * key.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum MoonPhase
    {
        [EnumDisplay(Display = "MoonPhase_NewMoon")]
        [EnumRange(Default = 0, Min = 0, Max = .0625f)]
        NewMoon = 5,

        [EnumDisplay(Display = "MoonPhase_WaxingCrescent")]
        [EnumRange(Default = .125f, Min = .0625f, Max = .1875f)]
        WaxingCrescent = 2,

        /// <summary>
        /// Each middle slice is 0.125 wide and centred on its default; FirstQuarter, for example,
        /// spans 0.1875 to 0.3125 around 0.25.
        /// </summary>
        [EnumDisplay(Display = "MoonPhase_FirstQuarter")]
        [EnumRange(Default = .25f, Min = .1875f, Max = .3125f)]
        FirstQuarter = 3,

        [EnumDisplay(Display = "MoonPhase_WaxingGibbous")]
        [EnumRange(Default = .375f, Min = .3125f, Max = .4375f)]
        WaxingGibbous = 4,

        [EnumDisplay(Display = "MoonPhase_FullMoon")]
        [EnumRange(Default = .5f, Min = .4375f, Max = .5625f)]
        FullMoon = 1,

        [EnumDisplay(Display = "MoonPhase_WaningGibbous")]
        [EnumRange(Default = .625f, Min = .5625f, Max = .6875f)]
        WaningGobbous = 6,

        [EnumDisplay(Display = "MoonPhase_ThirdQuarter")]
        [EnumRange(Default = .75f, Min = .6875f, Max = .8125f)]
        LastQuarter = 7,

        [EnumDisplay(Display = "MoonPhase_WaningCrescent")]
        [EnumRange(Default = .875f, Min = .8125f, Max = .9375f)]
        WaningCrescent = 8,

        /// <summary>
        /// Covers the last sixteenth of the cycle and reuses NewMoon's display key, so a phase of
        /// 0.97 shows as new moon. Max sits just above 1, so a phase of exactly 1 still falls
        /// inside.
        /// </summary>
        [EnumDisplay(Display = "MoonPhase_NewMoon")]
        [EnumRange(Default = 1, Min = .9375f, Max = 1.00001f)]
        NextNewMoon = 9
    }
}
