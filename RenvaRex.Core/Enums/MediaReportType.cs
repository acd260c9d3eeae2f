/*
 * Lists the reasons a media item can be reported, each with an EnumDisplay key for its text.
 * Values start at 1, so default(MediaReportType) is 0 and matches no member.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Enums
{
    public enum MediaReportType
    {
        [EnumDisplay(Display = "ReportIssue_SpamOrScam")]
        Spam = 1,

        [EnumDisplay(Display = "ReportIssue_ExplicitMedia")]
        Explicit = 3,

        [EnumDisplay(Display = "ReportIssue_CopyRightTrademark")]
        CopyRightTrademark = 3,

        [EnumDisplay(Display = "ReportIssue_MediaShouldNotBeOnRenvaRex")]
        ShouldNotBeOnRenvaRex = 4
    }
}
