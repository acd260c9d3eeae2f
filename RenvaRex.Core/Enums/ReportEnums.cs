/*
 * Lists the kinds of report a user can file, each with an EnumDisplay key for its text. Values run
 * from 1 to 5, so the default 0 matches none.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum ReportEnums
    {
        [EnumDisplay(Display = "ReportType_MicroFishing")]
        MicroFishing = 1,

        [EnumDisplay(Display = "ReportType_SafetyHazard")]
        SafetyHazard = 2,

        [EnumDisplay(Display = "ReportType_LiveBait")]
        LiveBait = 3,

        [EnumDisplay(Display = "ReportType_Water")]
        Water = 4,

        [EnumDisplay(Display = "ReportType_WeedLine")]
        WeedLine = 5
    }
}
