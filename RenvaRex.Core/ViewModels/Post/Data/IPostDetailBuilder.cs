/*
 * Declares building post detail items on top of the post item builder contract. Details come
 * either from a post model with its entity type and a map type that defaults to standard, or from
 * a feed item. Helpers produce subheader and comments header text, and fill a detail item for
 * fishing spots, reports or catches.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Post.Reports;
using RenvaRex.Core.Utilities.Posts;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;

namespace RenvaRex.Core.ViewModels.Post.Data
{
    public interface IPostDetailBuilder : IPostItemBuilder
    {
        PostDetailItem CreateDetailsFromPostModel(EntityType entityType, PostBase model, MapType mapType = MapType.Standard);
        PostDetailItem CreateDetailsFromFeedItem(FeedPostItem feedItem);
        string BuildSubheader(PostBase model);
        string BuildCommentsHeader(PostBase model);
        void BuildFishingSpot(PostDetailItem postItem, FishingSpot locationPost);
        void BuildReport(PostDetailItem postItem, Report report);
        void BuildCatch(PostDetailItem postItem, Catch catchModel);
    }
}
