/*
 * QA ids for non-advertisable features. Their values are explicit, not in declaration order, and
 * not shared with AdvertisableFeatures.
 */
namespace RenvaRex.Core.ViewModels.QaBackdoor;

public enum NonAdvertisableFeatures
{
    LongVideo30 = 5,
    LongVideoUnlimited = 6,
    UserInsights = 15,
    GroupInsights = 16,
    PageInsights = 17,
    ViewAnyInsights = 13,
    StaffPickPosts = 9,
    BlockUserPosts = 10,
    SuspendUsers = 11,
    TerminateUsers = 12,
}
