/*
 * Feed entry for a custom ad shown with the image post layout, taking all post display and update
 * behavior from FeedPostWithImageItem. It adds the ad and its position, page and advertiser for ad
 * tracking, and these extra properties raise no change notifications.
 */
using System;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Models.Posts;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Imaging;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    public class FeedCustomAdItem : FeedPostWithImageItem, IPrefetchable, IPlatformAdsTrackableEntity
    {
        public Ad Ad { get; set; }
        public int AdPosition { get; set; }
        public int AdPage { get; set; }
        public string AdAdvertiser { get; set; }

        public FeedCustomAdItem(FeedItem sourceItem, Action<IFAUpdatableItem> update)
            : base(sourceItem, update)
        {
        }
    }
}
