/*
 * Models a fishing report dated by StartDate and an optional EndDate, and builds its feed item on
 * top of the shared PostBase fields.
 */
using System.Collections.Generic;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.TackleGear;

namespace RenvaRex.Core.Models.Post.Reports;

/// <summary>
/// A fishing report covering a date or a date range.
/// </summary>
public class Report : PostBase, IFishSpeciesList
{
    public override EntityType Type { get; set; } = EntityType.Report;

    public long StartDate { get; set; }

    public long? EndDate { get; set; }

    public IList<IdDescriptionWithPhoto<string>> FishSpecies { get; set; }

    public IList<IdDescription<int>> FishingMethods { get; set; }

    public override FeedItem GetFeedItem()
    {
        var feedItem = base.GetFeedItem();
        // The feed item's DateTime becomes the start date. A StartDate of 0 or less, as when it is
        // unset, falls back to CreationDate.
        feedItem.DateTime = StartDate > 0 ? StartDate : CreationDate;
        feedItem.PostFishSpecies = FishSpecies == null ? null : new List<IdDescriptionWithPhoto<string>>(FishSpecies);
        feedItem.FishSpeciesCount = FishSpecies?.Count ?? 0;
        return feedItem;
    }
}
