/*
 * Splits a wind speed scale into thirteen ordered categories. Each category has a display resource
 * key and a numeric range whose default equals its lower bound. Each category's Min repeats the
 * previous category's Max, so the ranges join with no gaps. The code that reads EnumRange decides
 * which category a value sitting on a shared bound belongs to.
 */
namespace RenvaRex.Core.Enums
{
    using RenvaRex.Core.Attributes;

    /// <summary>
    /// Only Calm has an explicit value, so the members count up from 0 to 12 in declaration order,
    /// which also matches their ascending ranges.
    /// </summary>
    public enum WindSpeed
    {
        [EnumDisplay(Display = "WindSpeed_Calm")]
        [EnumRange(Default = 0f, Min = 0f, Max = 2f)]
        Calm = 0,

        /// <summary>
        /// The LightAir range ends at 6 where LightBreeze starts, so a value between 5 and 6
        /// falls in LightAir.
        /// </summary>
        [EnumDisplay(Display = "WindSpeed_LightAir")]
        [EnumRange(Default = 2f, Min = 2f, Max = 6f)]
        LightAir,

        [EnumDisplay(Display = "WindSpeed_LightBreeze")]
        [EnumRange(Default = 6f, Min = 6f, Max = 12f)]
        LightBreeze,

        [EnumDisplay(Display = "WindSpeed_GentleBreeze")]
        [EnumRange(Default = 12f, Min = 12f, Max = 20f)]
        GentleBreeze,

        [EnumDisplay(Display = "WindSpeed_ModerateBreeze")]
        [EnumRange(Default = 20f, Min = 20f, Max = 30f)]
        ModerateBreeze,

        [EnumDisplay(Display = "WindSpeed_FreshBreeze")]
        [EnumRange(Default = 30f, Min = 30f, Max = 40f)]
        FreshBreeze,

        [EnumDisplay(Display = "WindSpeed_StrongBreeze")]
        [EnumRange(Default = 40f, Min = 40f, Max = 51f)]
        StrongBreeze,

        [EnumDisplay(Display = "WindSpeed_HighWind")]
        [EnumRange(Default = 51f, Min = 51f, Max = 62f)]
        HighWind,

        [EnumDisplay(Display = "WindSpeed_Gale")]
        [EnumRange(Default = 62f, Min = 62f, Max = 75f)]
        Gale,

        [EnumDisplay(Display = "WindSpeed_StrongGale")]
        [EnumRange(Default = 75f, Min = 75f, Max = 88f)]
        StrongGale,

        [EnumDisplay(Display = "WindSpeed_WholeGale")]
        [EnumRange(Default = 88f, Min = 88f, Max = 102f)]
        WholeGale,

        [EnumDisplay(Display = "WindSpeed_ViolentStorm")]
        [EnumRange(Default = 102f, Min = 102f, Max = 117f)]
        ViolentStorm,

        /// <summary>
        /// The last range is far wider, from 117 to 403, and covers every speed above ViolentStorm.
        /// </summary>
        [EnumDisplay(Display = "WindSpeed_HurricaneForce")]
        [EnumRange(Default = 117f, Min = 117f, Max = 403f)]
        HurricaneForce
    }
}
