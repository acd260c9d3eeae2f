using System.Collections.Generic;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.FishSpecies;

namespace RenvaRex.Core.Models.Post;

/// <summary>
/// A post of photos and text, also used for advertisement posts.
/// </summary>
public class GenericPost : PostBase, IFishSpeciesList
{
    public IList<IdDescriptionWithPhoto<string>> FishSpecies { get; set; }

    public override FeedItem GetFeedItem()
    {
        var feedItem = base.GetFeedItem();
        feedItem.PostFishSpecies = FishSpecies == null ? null : new List<IdDescriptionWithPhoto<string>>(FishSpecies);
        feedItem.FishSpeciesCount = FishSpecies?.Count ?? 0;
        return feedItem;
    }
}
