/*
 * Holds the rating summary for one reviewable entity as bindable state. Each setter goes through
 * MvvmCross SetProperty, which raises PropertyChanged only when the value changes, so a reused
 * item refreshed by ReviewViewModelBuilder.Update redraws just what differs. The builder writes
 * every property except the command on each update, and sets the percentages to zero when there
 * are no ratings.
 */
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Resources;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Reviews.Utilities
{
    /// <summary>
    /// Rating summary list item: average, total count and the share of each star value, all filled
    /// by ReviewViewModelBuilder.
    /// </summary>
    public class ReviewsSummaryViewModel : MvxNotifyPropertyChanged, IListItem

    {
        /// <summary>
        /// Unformatted average, 0 when the entity has no summary; Average carries the same value as
        /// one-decimal text, so 4.26 shows as "4.3".
        /// </summary>
        private float _averageRaw;
        private string? _average;
        private string? _ratingCount;
        private string? _ratingCountFormatted;
        private int _rating1Percentage;
        private int _rating2Percentage;
        private int _rating3Percentage;
        private int _rating4Percentage;
        private int _rating5Percentage;
        private string? _reviewsTitle;
        private bool _hasOwnReview;
        private bool _hasReviews;

        public float AverageRaw
        {
            get => _averageRaw;
            set => SetProperty(ref _averageRaw, value);
        }

        public string? Average
        {
            get => _average;
            set => SetProperty(ref _average, value);
        }

        /// <summary>
        /// The count alone in kilo format; RatingCountFormatted wraps the same count in a
        /// parenthesized review resource.
        /// </summary>
        public string? RatingCount
        {
            get => _ratingCount;
            set => SetProperty(ref _ratingCount, value);
        }

        public string? RatingCountFormatted
        {
            get => _ratingCountFormatted;
            set => SetProperty(ref _ratingCountFormatted, value);
        }

        /// <summary>
        /// Whole percent from 0 to 100, truncated. The five values can therefore add up to less
        /// than 100.
        /// </summary>
        public int Rating1Pecentage
        {
            get => _rating1Percentage;
            set => SetProperty(ref _rating1Percentage, value);
        }

        public int Rating2Pecentage
        {
            get => _rating2Percentage;
            set => SetProperty(ref _rating2Percentage, value);
        }

        public int Rating3Pecentage
        {
            get => _rating3Percentage;
            set => SetProperty(ref _rating3Percentage, value);
        }

        public int Rating4Pecentage
        {
            get => _rating4Percentage;
            set => SetProperty(ref _rating4Percentage, value);
        }

        public int Rating5Pecentage
        {
            get => _rating5Percentage;
            set => SetProperty(ref _rating5Percentage, value);
        }

        public string? ReviewsTitle
        {
            get => _reviewsTitle;
            set => SetProperty(ref _reviewsTitle, value);
        }

        /// <summary>
        /// True only when the summary count is above zero, so a missing summary reads as no
        /// reviews.
        /// </summary>
        public bool HasReviews
        {
            get => _hasReviews;
            set => SetProperty(ref _hasReviews, value);
        }


        /// <summary>
        /// Copied from the caller's flag; neither this class nor the builder derives it from the
        /// entity.
        /// </summary>
        public bool HasOwnReview
        {
            get => _hasOwnReview;
            set => SetProperty(ref _hasOwnReview, value);
        }

        /// <summary>
        /// A plain property without change notification, so swapping the command after binding is
        /// not announced; the builder replaces it only when given an action.
        /// </summary>
        public IMvxAsyncCommand<int>? CreateReviewCommand { get; set; }

        /// <summary>
        /// Lets bindings fetch localized strings by resource key. An unknown key yields null.
        /// </summary>
        public string? this[string key] => Strings.ResourceManager.GetString(key);
    }
}
