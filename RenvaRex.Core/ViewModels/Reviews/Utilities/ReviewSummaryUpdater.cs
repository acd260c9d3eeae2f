/*
 * Keeps an entity's per-star review counters in step with a review that was created, changed or
 * deleted, so the summary can be adjusted locally. A message is turned into an old rating to
 * remove and a new rating to add. Each rating then moves one counter by one.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.Utilities.Messages.Reviews;
using System;

namespace RenvaRex.Core.ViewModels.Reviews.Utilities
{
    public class ReviewSummaryUpdater : IReviewSummaryUpdater
    {
        /// <summary>
        /// For a delete, the review's own rating is removed and nothing is added. Otherwise
        /// PreviousRating is removed and the review's current rating is added. For example, an edit
        /// from 2 to 5 stars gives Rating5Count++ and Rating2Count--.
        /// </summary>
        public void Update(IReviewEnabledEntity? reviewEnabledEntity, ReviewMessage message)
        {
            Update(reviewEnabledEntity,
                message.Action != ReviewMessage.CUDAction.Delete ? message.PreviousRating : message.Review.Rating,
                message.Action == ReviewMessage.CUDAction.Delete ? null : message.Review.Rating);
        }

        public void Update(IReviewEnabledEntity? reviewEnabledEntity, int? oldRating, int? newRating)
        {
            // A missing entity or a missing summary means there is nothing to adjust, so the call
            // does nothing.
            if (reviewEnabledEntity?.ReviewSummary == null) return;

            if (newRating != null)
            {
                // Only ratings 1 through 5 have a counter. Any other value falls through the
                // switch and is ignored. No other field on the summary is touched here.
                switch (newRating)
                {
                    case 1:
                        reviewEnabledEntity.ReviewSummary.Rating1Count++;
                        break;

                    case 2:
                        reviewEnabledEntity.ReviewSummary.Rating2Count++;
                        break;

                    case 3:
                        reviewEnabledEntity.ReviewSummary.Rating3Count++;
                        break;

                    case 4:
                        reviewEnabledEntity.ReviewSummary.Rating4Count++;
                        break;

                    case 5:
                        reviewEnabledEntity.ReviewSummary.Rating5Count++;
                        break;
                }
            }

            // The old rating is removed after the new one is added. When both are equal the net
            // change is zero, because the same counter goes up and then down.
            if (oldRating != null)
            {
                switch (oldRating)
                {
                    case 1:
                        reviewEnabledEntity.ReviewSummary.Rating1Count--;
                        break;

                    case 2:
                        reviewEnabledEntity.ReviewSummary.Rating2Count--;
                        break;

                    case 3:
                        reviewEnabledEntity.ReviewSummary.Rating3Count--;
                        break;

                    case 4:
                        reviewEnabledEntity.ReviewSummary.Rating4Count--;
                        break;

                    case 5:
                        reviewEnabledEntity.ReviewSummary.Rating5Count--;
                        break;
                }
            }
        }
    }
}
