/*
 * Contract for creating and refreshing review view models: a user review item, a summary header,
 * an action item for rating a post entity, and a text-only filter. Each Create overload has a
 * matching Update that takes the existing view model plus fresh data and callbacks, so an item can
 * be refreshed in place instead of rebuilt. It also formats the rating count and average as
 * strings. It returns a pretitle, subtitle, title and photo header tuple for three kinds of
 * entity.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Reviews;
using System;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Reviews.Utilities;

public interface IReviewViewModelBuilder
{
    UserReviewItemViewModel Create(
        Review review,
        Func<Task> voteUsefulAction,
        Func<Task> voteNotUsefulAction,
        Func<Task> showMenuAction,
        Func<Task> showAnglerProfileAction);

    ReviewsSummaryViewModel Create(
        IReviewEnabledEntity entity,
        bool hasOwnReview,
        Func<int, Task> createReviewsAction);

    /// <summary>
    /// Rate action gets the rating and the review text; edit action gets a string.
    /// </summary>
    ActionEntityReviewItemViewModel Create(
        IReadOnlyPostEntity postEntity,
        Func<(int Rating, string Text), Task> rateTriggerAction,
        Func<string, Task> rateEditTriggerAction);

    ReviewsFilterViewModel Create(bool showOnlyText, Func<bool, Task> filterReviews);

    /// <summary>
    /// Unlike the matching Create, every callback here is optional and defaults to null.
    /// </summary>
    void Update(
        UserReviewItemViewModel reviewViewModel,
        Review reviewModel,
        Func<Task> voteUsefulAction = default,
        Func<Task> voteNotUsefulAction = default,
        Func<Task> showMenuAction = default,
        Func<Task> showAnglerProfileAction = default);

    void Update(
        ReviewsSummaryViewModel headerItem,
        IReviewEnabledEntity entity,
        bool hasOwnReview,
        Func<int, Task> createReviewsAction = default);

    /// <summary>
    /// Unlike the review and summary Update overloads, both trigger callbacks here are required.
    /// </summary>
    void Update(
        ActionEntityReviewItemViewModel reviewViewModel,
        IReadOnlyPostEntity postEntity,
        Func<(int Rating, string Text), Task> rateCreateTriggerAction,
        Func<string, Task> rateEditTriggerAction);

    void Update(
        ReviewsFilterViewModel reviewsFilterViewModel,
        bool showOnlyText,
        Func<bool, Task> filterReviews);

    string GetRatingCount(IReviewEnabledEntity entity);

    string GetRatingAverage(IReviewEnabledEntity entity);

    (string Pretitle, string Subtitle, string Title, Media Photo) GetReviewEntityHeader(IReviewEnabledEntity entity);

    (string Pretitle, string Subtitle, string Title, Media Photo) GetReviewEntityHeader(IReadOnlyPostEntity entity);

    (string Pretitle, string Subtitle, string Title, Media Photo) GetReviewEntityHeader(FeedItemReviewable entity);
}
