/*
 * Adds a media list to the feed post item and exposes at most its first three entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.ViewModels.FAList;
using MvvmCross.Base;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    public class FeedPostWithImageItem : FeedPostItem, IPrefetchable
    {
        private IList<Media> _media;
        public IList<Media> Media
        {
            get => _media;
            set => SetProperty(ref _media, value);
        }

        public FeedPostWithImageItem(Models.Feed.FeedItem sourceItem, Action<IFAUpdatableItem> update)
            : base(sourceItem, update)
        {
        }

        /// <summary>
        /// Take is deferred, so Media is read when the result is enumerated: five items yield the
        /// first three, and a null Media returns null.
        /// </summary>
        public IEnumerable<Media> GetMedias()
        {
            return Media?.Take(3);
        }
    }
}
