/*
 * Feed post that carries a map image and a second media item, plus an info title and subtitle,
 * each raising change notification when set.
 */
using System;
using System.Collections.Generic;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    public class FeedPostWithMapItem : FeedPostItem, IPrefetchable
    {
        private Media _mapMedia;
        private string _infoTitle;
        private string _infoSubtitle;
        private Media _media;

        public Media MapMedia
        {
            get => _mapMedia;
            set => SetProperty(ref _mapMedia, value);
        }

        public string InfoTitle
        {
            get => _infoTitle;
            set => SetProperty(ref _infoTitle, value);
        }

        public string InfoSubtitle
        {
            get => _infoSubtitle;
            set => SetProperty(ref _infoSubtitle, value);
        }

        public Media Media
        {
            get => _media;
            set => SetProperty(ref _media, value);
        }

        public FeedPostWithMapItem(FeedItem sourceItem, Action<IFAUpdatableItem> update) : base(sourceItem, update) {}

        /// <summary>
        /// Yields the post media first, then the map, skipping whichever is null, so it gives zero,
        /// one or two items. The fields are read only when the sequence is enumerated, so a fresh
        /// enumeration reflects later changes.
        /// </summary>
        public IEnumerable<Media> GetMedias()
        {
            if (_media is not null)
            {
                yield return _media;
            }

            if (_mapMedia is not null)
            {
                yield return _mapMedia;
            }
        }
    }
}
