/*
 * Contract for updating a reviewable entity's review summary, either from a ReviewMessage or from
 * a nullable old and new rating.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Utilities.Messages.Reviews;

namespace RenvaRex.Core.ViewModels.Reviews.Utilities;

public interface IReviewSummaryUpdater
{
    void Update(IReviewEnabledEntity reviewEnabledEntity, ReviewMessage message);
    void Update(IReviewEnabledEntity reviewEnabledEntity, int? oldRating, int? newRating);
}
