/*
 * Turns discount models into rows for the discounts tabs, with one header row whose wording
 * depends on the tab and on whether it has rows. Each model becomes a DiscountListItem whose
 * badges, disabled look and action button come from its expiry, remaining count and offer type.
 * Its expiry date is formatted with the user's preferred date format.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Discounts;
using RenvaRex.Core.Models.Monetization;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Discounts.Data;

namespace RenvaRex.Core.ViewModels.Discounts.Helpers;

/// <summary>
/// Rows of the discounts tabs. An offer can be redeemed while it has not expired and any remain;
/// a redeemed coupon is opened to see it. VIP-exclusive offers carry the VIP badge.
/// </summary>
public class DiscountListItemsBuilder : IDiscountListItemsBuilder
{
    private readonly IPreferences _preferences;

    public DiscountListItemsBuilder(IPreferences preferences)
    {
        _preferences = preferences;
    }

    public IEnumerable<IListItem> BuildHeaderItems(DiscountsListViewModel.DiscountListType listType, bool hasItems)
    {
        // Any list type other than Offer gets the redeemed-coupons wording.
        if (listType == DiscountsListViewModel.DiscountListType.Offer)
        {
            yield return new HeaderListItem { Name = hasItems ? "Discounts from our partner brands" : "There are no discounts on offer right now" };
        }
        else
        {
            yield return new HeaderListItem { Name = hasItems ? "Your redeemed discounts" : "You have not redeemed any discounts yet" };
        }
    }

    /// <summary>
    /// The discounts list offers no membership rows of its own.
    /// </summary>
    public IEnumerable<IListItem> BuildMembershipItems(InAppProduct offer, DiscountsListViewModel.DiscountListType listType) =>
        Enumerable.Empty<IListItem>();

    /// <summary>
    /// ToList builds every row at once, in the order of the models.
    /// </summary>
    public IEnumerable<IListItem> BuildItems(IReadOnlyList<DiscountModel> items) =>
        items.Select(BuildListItem).Cast<IListItem>().ToList();

    public IDiscountListItem BuildListItem(DiscountModel model)
    {
        var expirationDate = model.ExpirationDate?.ToDateTime();
        // An offer with no expiration date never counts as expired; otherwise its date is compared
        // with the current UTC time.
        var isExpired = expirationDate != null && expirationDate < DateTime.UtcNow;
        var noneRemaining = model.RemainingCount == 0;

        // A row that is expired or has none remaining is shown disabled and has no action button.
        // For example, an unexpired offer with RemainingCount 0 gets the zero-remaining badge,
        // ShowAsDisabled true and ShowActionButton false.
        return new DiscountListItem
        {
            Id = model.DiscountId,
            Name = model.Brand?.Name,
            Subtitle = model.Title,
            Media = model.Brand?.Photo,
            ShowVipOnly = model.OfferType == OfferType.VipExclusive,
            ShowZeroRemaining = noneRemaining,
            IsExpired = isExpired,
            ShowAsDisabled = isExpired || noneRemaining,
            ShowActionButton = !isExpired && !noneRemaining,
            ActionText = "View",
            ExpirationDate = expirationDate?.ToDateString(_preferences.UserPreferences.DateFormat.Id)
        };
    }
}
