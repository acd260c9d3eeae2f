/*
 * Sky cover levels, each with an EnumDisplay string and an EnumRange whose Default equals its Min.
 * The ranges chain without gaps, each Min equalling the previous member's Max: 0–1, 1–11, 11–31,
 * 31–61, 61–81 and 81–101.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum CloudCover
    {
        /// <summary>
        /// A boundary value such as 11 is both the Max of Fair and the Min of MostlySunny, so the
        /// code that reads EnumRange decides which member it maps to.
        /// </summary>
        [EnumDisplay(Display = "Cloud_Cover_Sunny")]
        [EnumRange(Default = 0, Min = 0, Max = 1)]
        Sunny = 1,

        [EnumDisplay(Display = "Cloud_Cover_Fair")]
        [EnumRange(Default = 1, Min = 1, Max = 11)]
        Fair = 2,

        [EnumDisplay(Display = "Cloud_Cover_MostlySunny")]
        [EnumRange(Default = 11, Min = 11, Max = 31)]
        MostlySunny = 3,

        [EnumDisplay(Display = "Cloud_Cover_PartlyCloudy")]
        [EnumRange(Default = 31, Min = 31, Max = 61)]
        PartlyCloudy = 4,

        [EnumDisplay(Display = "Cloud_Cover_MostlyCloudy")]
        [EnumRange(Default = 61, Min = 61, Max = 81)]
        MostlyCloudy = 5,

        [EnumDisplay(Display = "Cloud_Cover_CloudyOvercast")]
        [EnumRange(Default = 81, Min = 81, Max = 101)]
        CloudyOvercat = 6

    }
}
