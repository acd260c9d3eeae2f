/*
 * Buckets a precipitation amount into intensity levels through each member's EnumRange bounds,
 * with EnumDisplay keys for the text.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum Precipitation
    {
        [EnumDisplay(Display = "Precipitation_None")]
        [EnumRange(Default = 0, Min = 0, Max = 0)]
        None = 0,

        /// <summary>
        /// Min is a tiny positive number, so only exactly 0 falls under None. Neighbouring ranges
        /// share their edges; 2.5, for example, is both LightRain's Max and ModerateRain's Min.
        /// </summary>
        [EnumDisplay(Display = "Precipitation_LightRain")]
        [EnumRange(Default = 2, Min = .00001f, Max = 2.5f)]
        LightRain = 1,

        [EnumDisplay(Display = "Precipitation_ModerateRain")]
        [EnumRange(Default = 7, Min = 2.5f, Max = 7.6f)]
        ModerateRain = 2,

        [EnumDisplay(Display = "Precipitation_HeavyRain")]
        [EnumRange(Default = 50, Min = 7.6f, Max = 50)]
        HeavyRain = 3,

        [EnumDisplay(Display = "Precipitation_ViolentRain")]
        [EnumRange(Default = 51, Min = 50, Max = 100000000)]
        ViolentRain = 4
    }
}
