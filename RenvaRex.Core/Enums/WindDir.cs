/*
 * Maps a wind bearing in degrees to one of sixteen compass points through each member's EnumRange,
 * with slices about 22 to 23 degrees wide and EnumDisplay keys for the text. North straddles 0, so
 * it is split between two members that share the WindDir_N key: N covers 0 to 12 and NBig covers
 * 349 to 360. A bearing of 355 therefore lands in NBig and still shows as north. Neighbouring
 * ranges share their edges; 34, for example, is both NNE's Max and NE's Min.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum WindDir
    {
        [EnumDisplay(Display = "WindDir_N")]
        [EnumRange(Default = 349, Min = 0, Max = 12)]
        N = 0,

        /// <summary>
        /// A leading zero does not make a C# literal octal, so 012 is twelve and 034 is
        /// thirty-four.
        /// </summary>
        [EnumDisplay(Display = "WindDir_NNE")]
        [EnumRange(Default = 012, Min = 012, Max = 034)]
        NNE = 01,

        [EnumDisplay(Display = "WindDir_NE")]
        [EnumRange(Default = 034, Min = 034, Max = 057)]
        NE = 02,

        [EnumDisplay(Display = "WindDir_E")]
        [EnumRange(Default = 079, Min = 079, Max = 102)]
        E = 03,

        [EnumDisplay(Display = "WindDir_ENE")]
        [EnumRange(Default = 057, Min = 057, Max = 079)]
        ENE = 04,

        [EnumDisplay(Display = "WindDir_ESE")]
        [EnumRange(Default = 102, Min = 102, Max = 125)]
        ESE = 05,

        [EnumDisplay(Display = "WindDir_SE")]
        [EnumRange(Default = 125, Min = 125, Max = 146)]
        SE = 06,

        [EnumDisplay(Display = "WindDir_SSE")]
        [EnumRange(Default = 146, Min = 146, Max = 169)]
        SSE = 07,

        [EnumDisplay(Display = "WindDir_S")]
        [EnumRange(Default = 169, Min = 169, Max = 192)]
        S = 08,

        [EnumDisplay(Display = "WindDir_SSW")]
        [EnumRange(Default = 192, Min = 192, Max = 215)]
        SSW = 09,

        [EnumDisplay(Display = "WindDir_SW")]
        [EnumRange(Default = 215, Min = 215, Max = 237)]
        SW = 10,

        [EnumDisplay(Display = "WindDir_WSW")]
        [EnumRange(Default = 237, Min = 237, Max = 259)]
        WSW = 11,

        [EnumDisplay(Display = "WindDir_W")]
        [EnumRange(Default = 259, Min = 259, Max = 282)]
        W = 12,

        [EnumDisplay(Display = "WindDir_WNW")]
        [EnumRange(Default = 282, Min = 282, Max = 304)]
        WNW = 13,

        [EnumDisplay(Display = "WindDir_NW")]
        [EnumRange(Default = 304, Min = 304, Max = 327)]
        NW = 14,

        [EnumDisplay(Display = "WindDir_NNW")]
        [EnumRange(Default = 327, Min = 327, Max = 349)]
        NNW = 15,

        [EnumDisplay(Display = "WindDir_N")]
        [EnumRange(Default = 349, Min = 349, Max = 360)]
        NBig = 16

    }
}
