/*
 * Populates a FeedItem from either an Ad or its AdMetadata. Neither method returns a value.
 */
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Marketing;

namespace RenvaRex.Core.Utilities.Feed
{
    public interface IFeedAdBuilder
    {
        void FillFromAd(FeedItem feed, Ad ad);
        void FillFromMetadata(FeedItem feedItem, AdMetadata adMetadata);
    }
}
