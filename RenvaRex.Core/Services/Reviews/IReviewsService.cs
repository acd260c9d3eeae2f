using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Reviews;

namespace RenvaRex.Core.Services.Reviews;

/// <summary>
/// Reviews of entities: writing, reporting and dismissing review prompts.
/// </summary>
public interface IReviewsService
{
    /// <summary>
    /// Creates the review, or updates the user's existing one, and returns the saved review.
    /// </summary>
    Task<Review> CreateUpdateReview(string entityId, EntityType entityType, Review review);

    Task DismissReviewPromptReview(string entityId, EntityType entityType);

    Task<string> ReportReviewIssue(string entityId, EntityType entityType, string reviewId, int reportReasonType, string reason);

    /// <summary>
    /// One page of the entity's reviews; pass the returned token to get the next page, an empty one
    /// means the last page.
    /// </summary>
    Task<(IList<Review> reviews, string paginationToken)> GetReviews(string entityId, EntityType entityType, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

    /// <summary>
    /// Marks a review as useful or not useful for the current user.
    /// </summary>
    Task VoteReview(string entityId, EntityType entityType, string reviewId, bool isHelpful, CancellationToken cancellationToken);
}
