/*
 * A discount list item with an id, a name and two lines of text. It also carries media, display
 * flags for VIP-only, disabled, zero remaining, badges and expired, and action and expiration
 * text.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.ViewModels.Discounts.Data;

public interface IDiscountListItem:
    IId,
    INamedListItem,
    ITwoLinesListItem
{
    Media Media { get; }
    bool ShowVipOnly { get; }
    bool ShowActionButton { get; }
    bool ShowAsDisabled { get; }
    bool ShowZeroRemaining { get;  }
    bool HasAnyBadges { get; }
    bool IsExpired { get; }
    string ActionText { get; }
    string ExpirationDate { get; }
}
