/*
 * Feed post item that stands in a feed slot for an external ad. It holds the ad, the page and
 * position the slot sits at, the connector that links it to ad loading, and display flags for
 * media size and a VIP offer.
 */
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Utilities.Imaging;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.ViewModels.Home.Common;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    public class FeedExternalAdItem : FeedPostWithImageItem, IFeedItem, IAdConnectedItem
    {
        /// <summary>
        /// Passes no update callback to the base item.
        /// </summary>
        public FeedExternalAdItem(FeedItem placeholderModel) : base(placeholderModel, null)
        {
        }
        
        public Ad Ad { get; set; }
        public int AdPosition { get; set; }
        public int AdPage { get; set; }
        
        /// <summary>
        /// Reports Pending both when no Ad is set and when the Ad is still pending; otherwise it
        /// reports the Ad's own type.
        /// </summary>
        public AdType ExternalAdType => Ad is not null && Ad.AdType != AdType.Pending
                    ? Ad.AdType
                    : AdType.Pending;
        
        public IAdConnector AdConnector { get; set; }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public IUnifiedAdData GetAdData() => null;

        public MediaSize UnifiedAdMediaSize { get; set; }

        public bool ShowGetVip { get; set; }
    }
}
