/*
 * Names weather conditions with explicit numeric codes and an EnumDisplay key for each. Members
 * are declared from the highest code, 395, down to the lowest, 113. The codes have gaps, so an
 * incoming number should be checked, for example with Enum.IsDefined, before it is used as a
 * member; 114, for example, casts to an unnamed value. No member is 0, so
 * default(WeatherCondition) names no condition.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum WeatherCondition
    {
        /// <summary>
        /// The thunder codes run 386, 389, 392 and 395 in steps of 3. Most neighbouring codes
        /// differ by 3, but larger gaps appear further down, so codes can't be found by stepping.
        /// </summary>
        [EnumDisplay(Display = "WeatherCondition_ModerateOrHeavySnowInAreaWithThunder")]
        ModerateOrHeavySnowInAreaWithThunder = 395,

        [EnumDisplay(Display = "WeatherCondition_PatchyLightSnowInAreaWithThunder")]
        PatchyLightSnowInAreaWithWhunder = 392,

        [EnumDisplay(Display = "WeatherCondition_ModerateOrHeavyRainInAreaWithThunder")]
        ModerateOrHeavyRainInAreaWithThunder = 389,

        [EnumDisplay(Display = "WeatherCondition_PatchyLightRainInAreaWithThunder")]
        PatchyLightRainInAreaWithThunder = 386,

        /// <summary>
        /// The shower codes run from 353 to 377 in steps of 3, and each light kind sits just below
        /// its moderate-or-heavy pair; LightSnowShowers is 368 and ModerateOrHeavySnowShowers is
        /// 371.
        /// </summary>
        [EnumDisplay(Display = "WeatherCondition_ModerateOrHeavyShowersOfIcePellets")]
        ModerateOrHeavyShowersOfIcePellets = 377,

        [EnumDisplay(Display = "WeatherCondition_LightShowersOfIcePellets")]
        LightShowersOfIcePellets = 374,

        [EnumDisplay(Display = "WeatherCondition_ModerateOrHeavySnowShowers")]
        ModerateOrHeavySnowShowers = 371,

        [EnumDisplay(Display = "WeatherCondition_LightSnowShowers")]
        LightSnowShowers = 368,

        [EnumDisplay(Display = "WeatherCondition_ModerateOrHeavySleetShowers")]
        ModerateOrHeavySleetShowers = 365,

        [EnumDisplay(Display = "WeatherCondition_LightSleetShowers")]
        LightSleetShowers = 362,

        [EnumDisplay(Display = "WeatherCondition_TorrentialRainShower")]
        TorrentialRainShower = 359,

        [EnumDisplay(Display = "WeatherCondition_ModerateOrHeavyRainShower")]
        ModerateOrHeavyRainShower = 356,

        [EnumDisplay(Display = "WeatherCondition_LightRainShower")]
        LightRainShower = 353,

        /// <summary>
        /// The gap below this member is wide: codes from 339 to 349, such as 341, have no member.
        /// </summary>
        [EnumDisplay(Display = "WeatherCondition_IcePellets")]
        IcePellets = 350,

        [EnumDisplay(Display = "WeatherCondition_HeavySnow")]
        HeavySnow = 338,

        [EnumDisplay(Display = "WeatherCondition_PatchyHeavySnow")]
        PatchyHeavySnow = 335,

        [EnumDisplay(Display = "WeatherCondition_ModerateSnow")]
        ModerateSnow = 332,

        [EnumDisplay(Display = "WeatherCondition_PatchyModerateSnow")]
        PatchyModerateSnow = 329,

        [EnumDisplay(Display = "WeatherCondition_LightSnow")]
        LightSnow = 326,

        [EnumDisplay(Display = "WeatherCondition_PatchyLightSnow")]
        PatchyLightSnow = 323,

        [EnumDisplay(Display = "WeatherCondition_ModerateOrHeavySleet")]
        ModerateOrHeavySleet = 320,

        [EnumDisplay(Display = "WeatherCondition_LightSleet")]
        LightSleet = 317,

        /// <summary>
        /// The freezing rain codes, 311 and 314, sit just below the sleet codes 317 and 320.
        /// </summary>
        [EnumDisplay(Display = "WeatherCondition_ModerateOrHeavyFreezingRain")]
        ModerateOrHeavyFreezingRain = 314,

        [EnumDisplay(Display = "WeatherCondition_LightFreezingRain")]
        LightFreezingFain = 311,

        [EnumDisplay(Display = "WeatherCondition_HeavyRain")]
        HeavyRain = 308,

        [EnumDisplay(Display = "WeatherCondition_HeavyRainAtTimes")]
        HeavyRainAtTimes = 305,

        [EnumDisplay(Display = "WeatherCondition_ModerateRain")]
        ModerateRain = 302,

        [EnumDisplay(Display = "WeatherCondition_ModerateRainAtTimes")]
        ModerateRainAtTimes = 299,

        [EnumDisplay(Display = "WeatherCondition_LightRain")]
        LightRain = 296,

        [EnumDisplay(Display = "WeatherCondition_PatchyLightRain")]
        PatchyLightRain = 293,

        /// <summary>
        /// The drizzle codes jump from 266 to 281, so 269 to 278 name nothing.
        /// </summary>
        [EnumDisplay(Display = "WeatherCondition_HeavyFreezingDrizzle")]
        HeavyFreezingDrizzle = 284,

        [EnumDisplay(Display = "WeatherCondition_FreezingDrizzle")]
        FreezingDrizzle = 281,

        [EnumDisplay(Display = "WeatherCondition_LightDrizzle")]
        LightDrizzle = 266,

        [EnumDisplay(Display = "WeatherCondition_PatchyLightDrizzle")]
        PatchyLightDrizzle = 263,

        [EnumDisplay(Display = "WeatherCondition_FreezingFog")]
        FreezingFog = 260,

        /// <summary>
        /// Fog is 248 and FreezingFog is 260, so the codes between them name nothing.
        /// </summary>
        [EnumDisplay(Display = "WeatherCondition_Fog")]
        Fog = 248,

        [EnumDisplay(Display = "WeatherCondition_Blizzard")]
        Blizzard = 230,

        [EnumDisplay(Display = "WeatherCondition_BlowingSnow")]
        BlowingSnow = 227,

        /// <summary>
        /// This is the only member between 185 and 227.
        /// </summary>
        [EnumDisplay(Display = "WeatherCondition_ThunderyOutbreaksInNearby")]
        ThunderyOutbreaksInNearby = 200,

        [EnumDisplay(Display = "WeatherCondition_PatchyFreezingDrizzleNearby")]
        PatchyFreezingDrizzleNearby = 185,

        [EnumDisplay(Display = "WeatherCondition_PatchySleetNearby")]
        PatchySleetNearby = 182,

        [EnumDisplay(Display = "WeatherCondition_PatchySnowNearby")]
        PatchySnowNearby = 179,

        [EnumDisplay(Display = "WeatherCondition_PatchyRainNearby")]
        PatchyRainNearby = 176,

        [EnumDisplay(Display = "WeatherCondition_Mist")]
        Mist = 143,

        [EnumDisplay(Display = "WeatherCondition_Overcast")]
        Overcast = 122,

        [EnumDisplay(Display = "WeatherCondition_Cloudy")]
        Cloudy = 119,

        [EnumDisplay(Display = "WeatherCondition_PartlyCloudy")]
        PartlyCloudy = 116,

        /// <summary>
        /// ClearSunny, at 113, is the lowest code, so any value below it, including 0, matches no
        /// member.
        /// </summary>
        [EnumDisplay(Display = "WeatherCondition_ClearSunny")]
        ClearSunny = 113
    }
}
