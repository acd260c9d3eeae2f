/*
 * Lists site kinds with sparse codes, each carrying a Description text and an EnumDisplay key.
 */
using System.ComponentModel;
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum SiteTypes
    {
        [Description("BodyOfWater")]
        [EnumDisplay(Display = "SiteTypes_BodyOfWater")]
        BodyOfWater = 1,
        
        [Description("Buoy")]
        [EnumDisplay(Display = "SiteTypes_Buoy")]
        Buoy = 11,

        [Description("Gauge")]
        [EnumDisplay(Display = "SiteTypes_Gauge")]
        Gauge = 12,

        /// <summary>
        /// Place is the one member whose EnumDisplay key does not follow its member name.
        /// </summary>
        [Description("Place")]
        [EnumDisplay(Display = "SiteTypes_Geonames")]
        Place = 14,
    }
}
