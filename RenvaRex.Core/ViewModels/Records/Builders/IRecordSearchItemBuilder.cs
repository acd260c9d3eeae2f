/*
 * Builds record search list items: a page of results from the search args, pagination and last
 * shown item, a single record item, or an empty message for the search text.
 */
using System.Collections.Generic;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Services.Records;
using RenvaRex.Core.ViewModels.Records.Helpers;

namespace RenvaRex.Core.ViewModels.Records.Builders;

public interface IRecordSearchItemBuilder
{
    IEnumerable<IListItem> BuildItems(RecordsSearchArgs args, string pagination, IReadOnlyList<FishingRecordFilterModel> results, IListItem lastItem);
    IListItem BuildItem(FishingRecordFilterModel model);
    IListItem BuildEmptyMessage(string searchText);
}
