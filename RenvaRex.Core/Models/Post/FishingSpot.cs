/*
 * Models a fishing-spot post and its feed form. GetFeedItem starts from the shared fields that
 * PostBase fills, then adds the map image, the description of the first location type, and the
 * species list with its count.
 */
using System.Collections.Generic;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Post;

/// <summary>
/// A marked fishing location (EntityType.Location) with what was found there.
/// </summary>
public class FishingSpot : PostBase, IFishSpeciesList
{
    public override EntityType Type { get; set; } = EntityType.Location;

    public Media MapImage { get; set; }

    public IdDescription<int> LocationType { get; set; }

    public IdDescription<int> LocationType2 { get; set; }

    public IdDescription<int> BottomStructure { get; set; }

    public IList<IdDescription<int>> BottomCover { get; set; }

    public IList<IdDescription<int>> FishingMethods { get; set; }

    public IList<IdDescriptionWithPhoto<string>> FishSpecies { get; set; }

    /// <summary>
    /// Metres.
    /// </summary>
    public double? WaterDepth { get; set; }

    public override FeedItem GetFeedItem()
    {
        var feedItem = base.GetFeedItem();
        feedItem.MapImage = MapImage;
        feedItem.LocationType = LocationType?.Description;
        // The feed item gets its own list, so adding or removing species there leaves this spot's
        // list alone, though the species objects are shared. A null list stays null and counts as
        // 0.
        feedItem.PostFishSpecies = FishSpecies == null ? null : new List<IdDescriptionWithPhoto<string>>(FishSpecies);
        feedItem.FishSpeciesCount = FishSpecies?.Count ?? 0;
        return feedItem;
    }
}
