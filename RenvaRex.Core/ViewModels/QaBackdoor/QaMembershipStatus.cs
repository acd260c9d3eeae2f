/*
 * A QA status override with three states; Ignore is the default.
 */
namespace RenvaRex.Core.ViewModels.QaBackdoor;

public enum QaMembershipStatus
{
    Ignore,
    No,
    Yes,
}
