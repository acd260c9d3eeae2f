/*
 * Defines how fishing record models become list items, plus an empty-state message for a given
 * entity type.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Services.Records;
using RenvaRex.Core.ViewModels.Components;
using System.Collections.Generic;

namespace RenvaRex.Core.ViewModels.Records.Builders;

public interface IRecordsItemBuilder
{
    /// <summary>
    /// The result is nested: the outer sequence holds separate inner sequences of items.
    /// </summary>
    IEnumerable<IEnumerable<IListItem>> BuildItems(
        IReadOnlyList<FishingRecordByOwner> models,
        bool forceExpandItems);

    IEnumerable<IListItem> BuildHistoryItems(IReadOnlyList<FishingRecordHeader> models);

    IListItem BuildItem(FishingRecordHeader model);

    ActionMessageModel BuildEmptyMessage(EntityType entityType);
}
