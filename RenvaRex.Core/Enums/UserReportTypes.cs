/*
 * Lists the reasons a user can be reported, with display keys. Values run from 1 to 3, so the
 * default 0 matches none.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum UserReportTypes
    {
        [EnumDisplay(Display = "ReportIssue_Spammmer")]
        Spammer = 1,

        [EnumDisplay(Display = "ReportIssue_Offensive")]
        Offensive = 2,

        [EnumDisplay(Display = "ReportIssue_Other")]
        Other = 3
    }
}
