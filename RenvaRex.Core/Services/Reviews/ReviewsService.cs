/*
 * Wraps the review endpoints of any entity. ReviewsUrl builds the base address from the entity
 * type's plural route and the entity id, and each method adds its own suffix and verb: PUT to
 * save, DELETE on /prompt, POST on /{reviewId}/report and /{reviewId}/vote, and a paginated GET.
 * The class keeps no state, and results come back as the REST service returns them.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.ReportIssue;
using RenvaRex.Core.Models.Reviews;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.Services.Reviews;

/// <summary>
/// REST calls for the reviews of an entity, under api/{entity route}/{id}/reviews.
/// </summary>
public class ReviewsService : BaseRestApiService, IReviewsService
{
    public ReviewsService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
        : base(networking, restApiService, jsonService)
    {
    }

    /// <summary>
    /// PUT creates the user's review of the entity or replaces it, and answers with the saved one.
    /// </summary>
    public async Task<Review> CreateUpdateReview(string entityId, EntityType entityType, Review review)
    {
        var url = ReviewsUrl(entityId, entityType);
        // Only the body of the response is returned; the second tuple element is dropped.
        var (savedReview, _) = await _restApiService.Put<Review, Review>(url, review, null, true);

        return savedReview;
    }

    public async Task DismissReviewPromptReview(string entityId, EntityType entityType)
    {
        // Dismissing a prompt is a DELETE on the prompt sub-resource, not on the review itself.
        var url = $"{ReviewsUrl(entityId, entityType)}/prompt";
        await _restApiService.Delete<object>(url, null, true);
    }

    public async Task<string> ReportReviewIssue(string entityId, EntityType entityType, string reviewId, int reportReasonType, string reason)
    {
        var payload = new ReportIssuePayload
        {
            ReportType = reportReasonType,
            Text = reason
        };

        // For review r1 of entity e1 this ends in .../e1/reviews/r1/report.
        var url = $"{ReviewsUrl(entityId, entityType)}/{reviewId}/report";
        var (data, _) = await _restApiService.Post<string, ReportIssuePayload>(url, payload, null, true);

        return data;
    }

    public async Task<(IList<Review> reviews, string paginationToken)> GetReviews(string entityId, EntityType entityType, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
    {
        // The offset is always 0, so paging relies on the token alone; a null body becomes an
        // empty list and missing headers give a null token.
        var (reviews, headers) = await _restApiService.GetPaginated<List<Review>>(ReviewsUrl(entityId, entityType), numberOfItems, 0, paginationToken, null, true, cancellationToken);
        return (reviews ?? new List<Review>(), headers?.PaginationToken);
    }

    public async Task VoteReview(string entityId, EntityType entityType, string reviewId, bool isHelpful, CancellationToken cancellationToken)
    {
        // bool.ToString gives "True" or "False", and ToLower turns that into helpful=true or
        // helpful=false.
        var url = $"{ReviewsUrl(entityId, entityType)}/{reviewId}/vote?helpful={isHelpful.ToString().ToLower()}";
        await _restApiService.Post<object>(url, null, true, cancellationToken);
    }

    /// <summary>
    /// The route segment comes from the entity type through ToPluralRouteString.
    /// </summary>
    private string ReviewsUrl(string entityId, EntityType entityType) => $"{HttpConstants.FA_GENERAL_API_URL}api/{entityType.ToPluralRouteString()}/{entityId}/reviews";
}
