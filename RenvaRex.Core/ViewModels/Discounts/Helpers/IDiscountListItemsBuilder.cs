/*
 * Builds discount list entries. Header items depend on the list type and on whether the list has
 * items. Membership items come from an in-app offer. Further items come from a read-only list of
 * discounts, and a single discount can also be built on its own.
 */
using System.Collections.Generic;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Discounts;
using RenvaRex.Core.Models.Monetization;
using RenvaRex.Core.ViewModels.Discounts.Data;

namespace RenvaRex.Core.ViewModels.Discounts.Helpers;

public interface IDiscountListItemsBuilder
{
    IEnumerable<IListItem> BuildHeaderItems(DiscountsListViewModel.DiscountListType listType, bool hasItems);
    IEnumerable<IListItem> BuildMembershipItems(InAppProduct offer, DiscountsListViewModel.DiscountListType listType);
    IEnumerable<IListItem> BuildItems(IReadOnlyList<DiscountModel> items);
    IDiscountListItem BuildListItem(DiscountModel model);
}
