/*
 * A QA claim override; Ignore is the first member, so it is the default.
 */
namespace RenvaRex.Core.ViewModels.QaBackdoor;

public enum QaMembershipClaimStatus
{
    Ignore,
    No,
    Yes,
    YesAfterAdvertisment,
}
