/*
 * Image post item that wraps another post, held as EmbeddedPost, which is set after construction
 * rather than by the constructor.
 */
using System;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    public class FeedSharedPostItem : FeedPostWithImageItem, IPrefetchable
    {
        public FeedPostItem EmbeddedPost { get; set; }

        public FeedSharedPostItem(FeedItem sourceItem, Action<IFAUpdatableItem> update) : base(sourceItem, update) {}
    }
}
