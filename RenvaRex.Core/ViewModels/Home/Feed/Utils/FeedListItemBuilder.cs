/*
 * Builds feed rows from feed models and refreshes existing rows when a model changes.
 * CreateFeedItem picks the row class from the model's type, ad type, reviewables, media and map
 * image, then hands the new row to UpdateFeedItem. UpdateFeedItem can also be called on its own to
 * refresh a row already in the list. It fills post rows through FillPost and review prompt rows
 * through FillReviewPrompt, and leaves rows of any other class as constructed. A shared post
 * builds its embedded post by calling back into CreateFeedItem.
 */
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Posts;
using RenvaRex.Core.ViewModels.FAList;

namespace RenvaRex.Core.ViewModels.Home.Feed.Utils
{
    /// <summary>
    /// Turns feed models into feed rows: posts (with photos, with a map, or shared), ad slots and
    /// review prompts. An external ad is only a placeholder row until the ads coordinator fills it.
    /// Models of other kinds get no row.
    /// </summary>
    public class FeedListItemBuilder : IFeedListItemBuilder
    {
        private readonly IPostItemBuilder _postItemBuilder;
        private readonly IPreferences _preferences;

        public FeedListItemBuilder(IPostItemBuilder postItemBuilder, IPreferences preferences)
        {
            _postItemBuilder = postItemBuilder;
            _preferences = preferences;
        }

        public IFAItem CreateFeedItem(FeedItem feedItem)
        {
            if (feedItem == null)
            {
                return null;
            }

            // The first matching arm wins, so the external ad arm must stay above the general
            // Advertisement arm. A Location with no media but a map image gets a map row, while a
            // Location with one photo falls through to the image row. A ReviewPrompt with no
            // reviewables matches no arm and gets null.
            IFAItem item = feedItem.Type switch
            {
                EntityType.Advertisement when feedItem.AdvertisementType == AdvertisementType.External => new FeedExternalAdItem(feedItem),
                EntityType.Advertisement => new FeedCustomAdItem(feedItem, null),
                EntityType.ReviewPrompt when feedItem.Reviewables?.Any() == true => new FeedReviewPromptItem(),
                EntityType.PostShare => new FeedSharedPostItem(feedItem, null),
                EntityType.Location when feedItem.Media?.Any() != true && feedItem.MapImage != null => new FeedPostWithMapItem(feedItem, null),
                EntityType.Catch or EntityType.Location or EntityType.Report or EntityType.PhotoPost => new FeedPostWithImageItem(feedItem, null),
                _ => null,
            };

            // Unsupported kinds produce null, which is returned without filling.
            if (item != null)
            {
                UpdateFeedItem(item, feedItem);
            }

            return item;
        }

        /// <summary>
        /// Also used to refresh a row in place. A row that is neither a post nor a review prompt is
        /// left unchanged.
        /// </summary>
        public void UpdateFeedItem(IFAItem item, FeedItem feedItem)
        {
            switch (item)
            {
                case FeedPostItem postItem:
                    FillPost(postItem, feedItem);
                    break;
                case FeedReviewPromptItem reviewPromptItem:
                    FillReviewPrompt(reviewPromptItem, feedItem);
                    break;
            }
        }

        private void FillPost(FeedPostItem item, FeedItem model)
        {
            // The post is uploading when a local draft exists but the server has not published it
            // yet. While uploading, likes, comments, sharing and the other actions are turned off
            // below.
            var isUploading = model.LocalPostDetail != null && !model.IsPublished;

            item.Id = model.Id;
            item.Type = model.Type;
            item.ResponseId = model.ResponseId;
            item.AdvertisementType = model.AdvertisementType;
            item.IsSponsored = model.Type == EntityType.Advertisement;
            item.IsUploading = isUploading;

            item.IdentityType = model.IdentityType;
            item.IdentityImage = model.IdentityImage;
            // Page and brand identities get a square avatar; every other identity type gets a
            // non-square one.
            item.IsIdentityImageSquare = model.IdentityType == EntityType.Page || model.IdentityType == EntityType.Brand;
            item.Header = _postItemBuilder.BuildRichTitle(model, isUploading);
            item.Subheader = BuildSubheader(model);
            item.Title = model.Title;
            item.PostDescription = model.RichDescription;

            item.Liked = model.LikeFlag;
            item.LikeCount = model.LikesCount;
            item.LikesCountText = _postItemBuilder.BuildLikeCountText(model);
            item.CommentsCountText = _postItemBuilder.BuildCommentsCountText(model);
            item.SharesCountText = _postItemBuilder.BuildSharesCountText(model);
            // The like count is hidden when likes are disallowed, even if the count is above zero.
            item.ShowLikesCount = !model.DisallowLikes && model.LikesCount > 0;
            item.ShowCommentsCount = model.CommentsCount > 0;
            item.ShowSharesCount = model.ShareCount > 0;
            item.AllowLikes = !model.DisallowLikes && !isUploading;
            item.AllowComments = !model.DisallowComments && !isUploading;
            item.AllowActions = !isUploading;
            // Advertisements can't be shared, whatever their upload state.
            item.AllowShare = model.Type != EntityType.Advertisement && !isUploading;

            item.FishSpecies = model.FishSpecies;
            item.FishSpeciesCount = model.FishSpeciesCount;
            // A model with no species list gives a null list here, not an empty one.
            item.FishSpeciesIds = model.PostFishSpecies?.Select(s => s.Id).ToList();
            item.UsedTackleGearCount = model.UsedTackleGearCount;
            // Null media counts as no media, so a post with neither media nor a map image is
            // text-only.
            item.IsTextOnly = model.Media?.Any() != true && model.MapImage == null;

            // The type-specific fields are filled after the common ones above.
            switch (item)
            {
                case FeedSharedPostItem sharedItem:
                    // The embedded post goes through the same type rules. A null embedded model,
                    // or one whose row is not a post row, leaves EmbeddedPost null.
                    sharedItem.EmbeddedPost = CreateFeedItem(model.EmbeddedPost) as FeedPostItem;
                    break;
                case FeedPostWithImageItem imageItem:
                    imageItem.Media = model.Media;
                    break;
                case FeedPostWithMapItem mapItem:
                    mapItem.MapMedia = model.MapImage;
                    // A map row shows only the first media item, or null when there is none.
                    mapItem.Media = model.Media?.FirstOrDefault();
                    // Falls back to the post title when the location has no body of water.
                    mapItem.InfoTitle = model.LocationInfo?.BodyOfWater?.Name ?? model.Title;
                    mapItem.InfoSubtitle = model.LocationInfo?.ToString(LocationInfo.CountryFormat.Flag, LocationInfo.StateFormat.FullName);
                    break;
            }
        }

        /// <summary>
        /// The first entity the prompt asks about, with where it is.
        /// </summary>
        private static void FillReviewPrompt(FeedReviewPromptItem item, FeedItem model)
        {
            // Only the first reviewable is shown. With none, the row keeps its earlier values;
            // this case can be reached only through UpdateFeedItem, since CreateFeedItem needs at
            // least one reviewable.
            var reviewable = model.Reviewables?.FirstOrDefault();
            if (reviewable == null)
            {
                return;
            }

            // Id and Type identify the reviewable entity, while ResponseId still comes from the
            // feed model.
            item.Id = reviewable.Id;
            item.Type = reviewable.Type;
            item.Title = model.Title;
            item.Subtitle = model.RichDescription?.Text;
            item.EntityName = reviewable.Description;
            item.Photo = reviewable.Photo;
            item.ResponseId = model.ResponseId;
            item.Country = reviewable.Location?.Country;
            item.State = reviewable.Location?.State;
            item.Area = reviewable.Location?.Area;
            item.Coordinates = reviewable.Location?.Coordinates;
        }

        /// <summary>
        /// "2h • flag State": how long ago, then where, when known.
        /// </summary>
        private string BuildSubheader(FeedItem model)
        {
            // The post's DateTime is preferred, and CreationDate is used when it is zero or less.
            // For example, DateTime 0 with a set CreationDate shows the age of the creation date.
            // When both are zero, the time part is empty.
            var date = model.DateTime > 0 ? model.DateTime : model.CreationDate;
            // Relative time is formatted with the user's preferred date format.
            var since = date > 0 ? date.TimeSinceDateTime(_preferences.UserPreferences.DateFormat.Id) : string.Empty;
            var location = model.LocationInfo?.ToString(LocationInfo.CountryFormat.Flag, LocationInfo.StateFormat.FullName, false, true);

            // Without a location only the time text is returned, with no separator.
            return string.IsNullOrEmpty(location) ? since : $"{since} • {location}";
        }
    }
}
