/*
 * Copies an ad's content into a feed item so it can be shown in the feed like a post. The work is
 * split into two passes. FillFromAd sets what the ad itself carries, and FillFromMetadata sets the
 * counts and the like flag. The two passes write different fields, so they can run in either order
 * on the same item.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Utilities.Marketing;

namespace RenvaRex.Core.Utilities.Feed
{
    /// <summary>
    /// Makes a feed item look like a post of the advertiser: its identity, title, text, main
    /// media and whether likes and comments are allowed come from the ad; the social counts come
    /// from the ad's metadata.
    /// </summary>
    public class FeedAdBuilder : IFeedAdBuilder
    {
        private readonly IAdsDataExtractor _adsDataExtractor;

        public FeedAdBuilder(IAdsDataExtractor adsDataExtractor)
        {
            _adsDataExtractor = adsDataExtractor;
        }

        public void FillFromAd(FeedItem feed, Ad ad)
        {
            // A null item or ad leaves everything untouched instead of throwing.
            if (feed == null || ad == null)
                return;

            var identity = _adsDataExtractor.GetIdentity(ad);
            // Without an identity the item keeps its current identity fields, while every field
            // below is overwritten either way.
            if (identity != null)
            {
                feed.IdentityId = identity.Id;
                feed.IdentityName = identity.Description;
                feed.IdentityImage = identity.Photo;
                feed.IdentityType = identity.Type;
                feed.IdentityAccountLevel = identity.AccountLevel;
            }

            feed.Title = _adsDataExtractor.GetTitle(ad);
            feed.RichDescription = new Models.Text.RichText { Text = _adsDataExtractor.GetDescription(ad) };

            var media = _adsDataExtractor.GetMainFAMedia(ad);
            // Media is always replaced by a new list, empty when the ad has no main media, so no
            // earlier media stays on the item.
            feed.Media = media == null ? new List<Media>() : new List<Media> { media };

            feed.DisallowComments = _adsDataExtractor.GetDisallowComments(ad);
            feed.DisallowLikes = _adsDataExtractor.GetDisallowLikes(ad);
            // The item keeps its own response id when the ad has none.
            feed.ResponseId = ad.ResponseId ?? feed.ResponseId;
        }

        public void FillFromMetadata(FeedItem feedItem, AdMetadata adMetadata)
        {
            if (feedItem == null || adMetadata == null)
                return;

            feedItem.LikesCount = adMetadata.LikesCount;
            feedItem.CommentsCount = adMetadata.CommentsCount;
            feedItem.ShareCount = adMetadata.ShareCount;
            feedItem.LikeFlag = adMetadata.LikeFlag;
        }
    }
}
