/*
 * Feed entry for an externally served ad, built on FeedPostItem. It adds the ad and a media size,
 * both of which notify bindings when replaced through SetProperty. Position, page and advertiser
 * are plain values exposed through IExternalAdTrackableEntity and raise no notifications. The
 * constructor only forwards the source item and the update callback.
 */
using System;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Models.Posts;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Imaging;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    public class FeedUnifiedAdItem : FeedPostItem, IFAItem, IExternalAdTrackableEntity
    {
        RenvaRex.Core.Utilities.Imaging.MediaSize _mediaSize;
        Ad _ad;

        public Ad Ad 
        {
            get => _ad;
            set => SetProperty(ref _ad, value);
        }

        public RenvaRex.Core.Utilities.Imaging.MediaSize MediaSize
        {
            get => _mediaSize;
            set => SetProperty(ref _mediaSize, value);
        }

        public int AdPosition { get; set; }
        public int AdPage { get; set; }
        public string AdAdvertiser { get; set; }

        public FeedUnifiedAdItem(FeedItem sourceItem, Action<IFAUpdatableItem> update)
            : base(sourceItem, update)
        {
        }
    }
}
