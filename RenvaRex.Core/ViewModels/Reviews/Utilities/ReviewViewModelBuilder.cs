/*
 * Builds and refreshes the view models of the review screens from domain models. These cover
 * single user reviews, the entity being rated, the rating summary with per-star percentages, and
 * the text-only filter. Each Create makes a new view model and then delegates to the matching
 * Update, so a Create always gives the same result as an Update on a fresh object. Caller-supplied
 * delegates are wrapped in FAMvxAsyncCommand. The Compute helpers format counts and averages and
 * build the header of the reviewed entity. Those headers are laid out per entity type in the same
 * order every time: pretitle, subtitle, title, photo.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using System;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Reviews.Utilities
{
    public class ReviewViewModelBuilder : IReviewViewModelBuilder
    {
        /// <summary>
        /// Supplies the signed-in user's id and their date-format preference.
        /// </summary>
        private IPreferences _preferences;
        /// <summary>
        /// Used to turn a body-of-water photo into a roadmap image.
        /// </summary>
        private IStaticMapImageUrlBuilder _staticMapImageUrlBuilder;

        public ReviewViewModelBuilder(
            IPreferences preferences,
            IStaticMapImageUrlBuilder staticMapImageUrlBuilder
        )
        {
            _preferences = preferences;
            _staticMapImageUrlBuilder = staticMapImageUrlBuilder;
        }

        #region Create

        /// <summary>
        /// Returns null when there is no review, so callers can map lists without checking first.
        /// </summary>
        public UserReviewItemViewModel? Create(
            Review? reviewModel,
            Func<Task>? voteUsefulAction,
            Func<Task>? voteNotUsefulAction,
            Func<Task>? showMenuAction,
            Func<Task>? showAnglerProfileAction)
        {
            if (reviewModel == null) return null;

            UserReviewItemViewModel viewModel = new UserReviewItemViewModel { SourceItem = reviewModel };

            Update(viewModel, reviewModel,
                voteUsefulAction,
                voteNotUsefulAction,
                showMenuAction,
                showAnglerProfileAction);

            return viewModel;
        }

        public ActionEntityReviewItemViewModel? Create(IReadOnlyPostEntity? postEntity,
            Func<(int Rating, string Text), Task>? rateTriggerAction, Func<string, Task>? rateEditTriggerAction)
        {
            if (postEntity == null) return null;

            var viewModel = new ActionEntityReviewItemViewModel();

            Update(viewModel, postEntity, rateTriggerAction, rateEditTriggerAction);

            return viewModel;
        }

        #endregion Create

        #region Update

        /// <summary>
        /// Can be rerun on an existing item to refresh it. A command is replaced only when its
        /// delegate is non-null, so passing null keeps the command that is already there.
        /// </summary>
        public void Update(
            UserReviewItemViewModel reviewViewModel,
            Review reviewModel,
            Func<Task>? voteUsefulAction = null,
            Func<Task>? voteNotUsefulAction = null,
            Func<Task>? showMenuAction = null,
            Func<Task>? showAnglerProfileAction = null)
        {
            if (reviewModel == null || reviewViewModel == null) return;

            reviewViewModel.Id = reviewModel.Id;

            // A blank user id shows the anonymous label. Another user's name comes from
            // AttributedText.FromLevels, using the full name and account level. The signed-in user
            // sees the "You" string.
            reviewViewModel.UserFullName = string.IsNullOrWhiteSpace(reviewModel.User?.Id) ?
                Strings.AnonymousUser :
                reviewModel.User.Id != _preferences.UserId ?
                    AttributedText.FromLevels(reviewModel.User?.FullName, reviewModel.User?.AccountLevel) :
                    Strings.You;
            // The "@" prefix is always added, so a missing user name shows "@" followed by the
            // anonymous label.
            reviewViewModel.UserName = "@" + (reviewModel.User?.UserName ?? Strings.AnonymousUser);
            reviewViewModel.UserPhoto = reviewModel.User?.Photo;
            reviewViewModel.Text = reviewModel.Text;
            reviewViewModel.Rating = reviewModel.Rating;
            // The relative time is computed with the id of the user's chosen date format.
            reviewViewModel.Ago = reviewModel.Date.TimeSinceDateTime(_preferences.UserPreferences.DateFormat.Id);
            reviewViewModel.IsUseful = reviewModel.IsHelpful;
            // Vote counts go through ToKiloFormat for display. The two flags below hide each count
            // while it is zero.
            reviewViewModel.VotedUsefulCount = reviewModel.HelpfulCount.ToKiloFormat();
            reviewViewModel.VotedNotUsefulCount = reviewModel.UnhelpfulCount.ToKiloFormat();
            reviewViewModel.ShowUsefulCount = reviewModel.HelpfulCount > 0;
            reviewViewModel.ShowNotUsefulCount = reviewModel.UnhelpfulCount > 0;
            // Compared against the stored user id to decide whether the review belongs to the
            // signed-in user. This in turn drives CanShowMenu on the item.
            reviewViewModel.IsOwnReview = reviewModel.User?.Id == _preferences.UserId;
            reviewViewModel.IsEdited = reviewModel.IsEdited;
            reviewViewModel.SourceItem = reviewModel;

            if (voteUsefulAction != null)
                reviewViewModel.VoteUsefulCommand = new FAMvxAsyncCommand(voteUsefulAction);

            if (voteNotUsefulAction != null)
                reviewViewModel.VoteNotUsefulCommand = new FAMvxAsyncCommand(voteNotUsefulAction);

            if (showMenuAction != null)
                reviewViewModel.ShowMenuCommand = new FAMvxAsyncCommand(showMenuAction);

            if (showAnglerProfileAction != null)
                reviewViewModel.ShowAnglerProfileCommand = new FAMvxAsyncCommand(showAnglerProfileAction);
        }

        /// <summary>
        /// Performs no null checks, so both the view model and the post entity must be non-null.
        /// Create checks the entity before calling this method.
        /// </summary>
        public void Update(
            ActionEntityReviewItemViewModel reviewViewModel,
            IReadOnlyPostEntity postEntity,
            Func<(int Rating, string Text), Task>? rateCreateTriggerAction,
            Func<string, Task>? rateEditTriggerAction)
        {
            reviewViewModel.Id = postEntity.Id;
            reviewViewModel.Type = postEntity.Type;
            reviewViewModel.Title = postEntity.Description;
            // For a body of water, the roadmap image is built from its photo, and a null photo
            // stays null. For any other type, the entity's own photo is used. If that photo is
            // missing, a placeholder Media is created from the type's list-item placeholder.
            reviewViewModel.Photo = postEntity.Type == EntityType.BodyOfWater ?
                GetBowRoadmapPhoto(postEntity.Photo) :
                postEntity.Photo ?? new Media { MediaUri = postEntity.Type.GetListItemPlaceholder() };

            // Only bodies of water and tackle gear add a subtitle or pretitle. For other types
            // those fields keep whatever values they had before.
            switch (postEntity.Type)
            {
                case EntityType.BodyOfWater:
                    UpdateBodyOfWater(reviewViewModel, postEntity);
                    break;
                case EntityType.TackleGearProduct:
                    UpdateTackleGear(reviewViewModel, postEntity);
                    break;
            }

            if (rateCreateTriggerAction != null)
                reviewViewModel.CreateReviewCommand = new FAMvxAsyncCommand<(int Rating, string Text)>(rateCreateTriggerAction);

            if (rateEditTriggerAction != null)
                reviewViewModel.EditReviewCommand = new FAMvxAsyncCommand<string>(rateEditTriggerAction);
        }

        /// <summary>
        /// Returns null when the entity is null. Otherwise it fills a new summary through Update.
        /// </summary>
        public ReviewsSummaryViewModel? Create(IReviewEnabledEntity? entity, bool hasOwnReview, Func<int, Task>? createReviewsAction)
        {
            if (entity == null) return null;

            var viewModel = new ReviewsSummaryViewModel();

            Update(viewModel, entity, hasOwnReview, createReviewsAction);

            return viewModel;
        }

        public ReviewsFilterViewModel Create(bool showOnlyText, Func<bool, Task>? filterReviewsAction)
        {
            var viewModel = new ReviewsFilterViewModel();

            Update(viewModel, showOnlyText, filterReviewsAction);

            return viewModel;
        }

        /// <summary>
        /// Recomputes every displayed figure from entity.ReviewSummary. A missing summary produces
        /// an average of zero, zero percentages and a count of "0".
        /// </summary>
        public void Update(
            ReviewsSummaryViewModel reviewSummaryViewModel,
            IReviewEnabledEntity entity,
            bool hasOwnReview,
            Func<int, Task>? createReviewsAction = null
        )
        {
            if (entity == null || reviewSummaryViewModel == null) return;

            // AverageRaw keeps the number, and Average holds its one-decimal string.
            reviewSummaryViewModel.AverageRaw = entity.ReviewSummary?.Average ?? 0;
            reviewSummaryViewModel.Average = GetRatingAverage(entity);
            // Percentages are computed only when RatingCount is positive, which avoids dividing by
            // zero. The int cast truncates the result. For example, 1 five-star rating out of 3
            // gives 33.33, which becomes 33, so the five values can add up to less than 100.
            if (entity.ReviewSummary?.RatingCount > 0)
            {
                reviewSummaryViewModel.Rating1Pecentage = (int)(((double)entity.ReviewSummary.Rating1Count / entity.ReviewSummary.RatingCount) * 100);
                reviewSummaryViewModel.Rating2Pecentage = (int)(((double)entity.ReviewSummary.Rating2Count / entity.ReviewSummary.RatingCount) * 100);
                reviewSummaryViewModel.Rating3Pecentage = (int)(((double)entity.ReviewSummary.Rating3Count / entity.ReviewSummary.RatingCount) * 100);
                reviewSummaryViewModel.Rating4Pecentage = (int)(((double)entity.ReviewSummary.Rating4Count / entity.ReviewSummary.RatingCount) * 100);
                reviewSummaryViewModel.Rating5Pecentage = (int)(((double)entity.ReviewSummary.Rating5Count / entity.ReviewSummary.RatingCount) * 100);
            }
            else
            {
                reviewSummaryViewModel.Rating1Pecentage = 0;
                reviewSummaryViewModel.Rating2Pecentage = 0;
                reviewSummaryViewModel.Rating3Pecentage = 0;
                reviewSummaryViewModel.Rating4Pecentage = 0;
                reviewSummaryViewModel.Rating5Pecentage = 0;
            }
            var ratingCount = entity.ReviewSummary?.RatingCount ?? 0;
            reviewSummaryViewModel.RatingCount = GetRatingCount(entity);
            reviewSummaryViewModel.HasReviews = entity.ReviewSummary?.RatingCount > 0;
            // The singular format string is chosen only when the count is exactly 1. Zero and
            // every larger count use the plural form.
            reviewSummaryViewModel.RatingCountFormatted = string.Format(ratingCount == 1 ? Strings.ParenthesisXReviewParenthesis : Strings.ParenthesisXReviewsParenthesis, ratingCount.ToKiloFormat());

            reviewSummaryViewModel.HasOwnReview = hasOwnReview;

            if (createReviewsAction != null)
                reviewSummaryViewModel.CreateReviewCommand = new FAMvxAsyncCommand<int>(createReviewsAction);

            // The title is chosen from the entity's HasReviews property, while HasReviews on the
            // view model is taken from RatingCount. The two can come from different sources.
            reviewSummaryViewModel.ReviewsTitle = entity != null && entity.HasReviews ? Strings.WriteAReview : Strings.BeTheFirstToLeaveAReview;
        }

        /// <summary>
        /// Overwrites the toggle every time. The filter command is replaced only when a delegate is
        /// given.
        /// </summary>
        public void Update(ReviewsFilterViewModel? reviewsFilterViewModel, bool showOnlyText, Func<bool, Task>? filterReviewsAction)
        {
            reviewsFilterViewModel.ShowOnlyWithText = showOnlyText;

            if (filterReviewsAction != null)
                reviewsFilterViewModel.FilterReviewsCommand = new FAMvxAsyncCommand<bool>(filterReviewsAction);
        }
        #endregion Update

        #region Compute

        public string GetRatingCount(IReviewEnabledEntity entity)
        {
            // Falls back to "0" when the entity has no summary.
            return entity.ReviewSummary?.RatingCount.ToKiloFormat() ?? "0";
        }

        public string GetRatingAverage(IReviewEnabledEntity entity)
        {
            // Formats the average to one decimal using the current culture, for example 4.26
            // becomes "4.3". It gives "0.0" when there is no summary.
            return string.Format("{0:0.0}", entity.ReviewSummary?.Average ?? 0);
        }

        /// <summary>
        /// Chooses the header layout by concrete model type. Tackle gear shows the manufacturer in
        /// upper case, its product group and its name. Fish species and bodies of water place their
        /// name in the subtitle slot. A body of water also gets its address as the title and a
        /// roadmap photo. Any other type throws ArgumentException.
        /// </summary>
        public (string Pretitle, string? Subtitle, string Title, Media? Photo) GetReviewEntityHeader(IReviewEnabledEntity entity)
        {
            switch (entity)
            {
                case TackleGearProduct model:
                    return new(
                        model.Manufacturer?.Description?.ToUpper(),
                        model.ProductGroup?.Description,
                        model.Name,
                        model.PhotoMedia
                    );

                case FishSpeciesDetailModel model:
                    return new(
                        "",
                        model.Name,
                        "",
                        model.CoverPhotoMedia
                    );

                case BodyOfWaterDetailModel model:
                    return new(
                        "",
                        model.Name,
                        GetBodyOfWaterAddress(model.LocationInfo),
                        GetBowRoadmapPhoto(model.MapImage)
                    );

                case BodyOfWaterPlace model:
                    return new(
                        "",
                        model.Name,
                        GetBodyOfWaterAddress(model.LocationInfo),
                        GetBowRoadmapPhoto(model.MapImage)
                    );

                default:
                    throw new ArgumentException($"{entity.Type.Singularize()} is not a valid type for reviews");
            }
        }

        /// <summary>
        /// Uses the same layout as the model overload above, chosen here by the feed item's Type.
        /// Each field is read from the feed item's own properties.
        /// </summary>
        public (string Pretitle, string? Subtitle, string Title, Media? Photo) GetReviewEntityHeader(FeedItemReviewable entity)
        {
            switch (entity.Type)
            {
                case EntityType.TackleGearProduct:
                    return new(
                        entity.Manufacturer?.Description?.ToUpper(),
                        entity.ProductGroup?.Description,
                        entity.Description,
                        entity.Photo
                    );

                case EntityType.FishSpecies:
                    return new(
                        "",
                        entity.Description,
                        "",
                        entity.Photo
                    );

                case EntityType.BodyOfWater:
                    return new(
                        "",
                        entity.Description,
                        GetBodyOfWaterAddress(entity.Location),
                        GetBowRoadmapPhoto(entity.Photo)
                    );

                default:
                    throw new ArgumentException($"{entity.Type.Singularize()} is not a valid type for reviews");
            }
        }

        /// <summary>
        /// Uses the same layout again for a post entity. This header shows the abbreviated state,
        /// whereas UpdateBodyOfWater's subtitle uses the full state name.
        /// </summary>
        public (string Pretitle, string? Subtitle, string? Title, Media? Photo) GetReviewEntityHeader(IReadOnlyPostEntity entity)
        {
            switch (entity.Type)
            {
                case EntityType.TackleGearProduct:
                    return new(
                        entity.Manufacturer?.Description?.ToUpper(),
                        entity.ProductGroup?.Description,
                        entity.Description,
                        entity.Photo
                    );

                case EntityType.FishSpecies:
                    return new(
                        "",
                        entity.Description,
                        "",
                        entity.Photo
                    );

                case EntityType.BodyOfWater:
                    return new(
                        "",
                        entity.Description,
                        GetBodyOfWaterAddress(entity.Location),
                        GetBowRoadmapPhoto(entity.Photo)
                    );

                default:
                    throw new ArgumentException($"{entity.Type.Singularize()} is not a valid type for reviews");
            }
        }

        /// <summary>
        /// Formats the location with a country flag and an abbreviated state. It returns an empty
        /// string when there is no location.
        /// </summary>
        private string GetBodyOfWaterAddress(LocationInfo? info)
        {
            return info?.ToString(
                LocationInfo.CountryFormat.Flag,
                LocationInfo.StateFormat.Abbreviation,
                true,
                false) ?? "";
        }

        /// <summary>
        /// Uses a country flag and the full state name. A null location leaves the subtitle null.
        /// </summary>
        private void UpdateBodyOfWater(ActionEntityReviewItemViewModel reviewViewModel, IReadOnlyPostEntity postEntity)
        {
            reviewViewModel.Subtitle = postEntity.Location?.ToString(
                LocationInfo.CountryFormat.Flag,
                LocationInfo.StateFormat.FullName);
        }

        /// <summary>
        /// Expects Manufacturer, Category and ProductGroup to be present, because each one is
        /// dereferenced directly. The pretitle comes from the Header that GearSummary builds from
        /// these fields.
        /// </summary>
        private void UpdateTackleGear(ActionEntityReviewItemViewModel reviewViewModel, IReadOnlyPostEntity postEntity)
        {
            var gearSummary = new GearSummary
            {
                ManufacturerName = postEntity.Manufacturer.Description,
                Description = postEntity.Description,
                CategoryId = postEntity.Category.Id,
                CategoryName = postEntity.Category.Description,
                ProductGroupName = postEntity.ProductGroup.Description
            };
            reviewViewModel.Pretitle = gearSummary.Header;
            reviewViewModel.Subtitle = postEntity.ProductGroup.Description;
            reviewViewModel.Type = postEntity.Type;
        }

        /// <summary>
        /// Returns null for a missing photo. Otherwise the roadmap image comes from the static map
        /// URL builder.
        /// </summary>
        private Media? GetBowRoadmapPhoto(Media photo)
        {
            if (photo == null)
                return null;

            return _staticMapImageUrlBuilder.BuildRoadmap(photo);
        }

        #endregion Compute
    }
}
