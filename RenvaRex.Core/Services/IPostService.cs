/*
 * Declares the post operations. Most take an EntityType alongside the post id, since posts come in
 * several types. The list lookups return their result together with either ad headers or a
 * nullable page token.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Post.Analytics;
using RenvaRex.Core.Models.Post.PostReport;
using RenvaRex.Core.Models.TackleGear;
using ReportPostIssue = RenvaRex.Core.Models.Post.ReportPostIssue;

namespace RenvaRex.Core.Services;

/// <summary>
/// Posts of every type: read, create, update, delete, like, report, and the people, gear and
/// species attached to them.
/// </summary>
public interface IPostService
{
    /// <summary>
    /// The result is nullable, so callers must check for null before reading it.
    /// </summary>
    Task<PostAnalytics?> GetPostAnalyticsAsync(EntityType entityType, string postId, CancellationToken cancellationToken);

    /// <summary>
    /// likeFlag true likes the post, false removes the like.
    /// </summary>
    Task<bool> ToggleLikeAsync(EntityType entityType, string postId, bool likeFlag, CancellationToken cancellationToken);

    Task<string> ReportPostIssue(ReportPostIssue postIssue, CancellationToken cancellationToken = default);

    /// <summary>
    /// Also nullable. The token here is a CancellationToken, not a paging token.
    /// </summary>
    Task<PostBase?> GetByIdAsync(EntityType entityType, string postId, CancellationToken token = default);

    /// <summary>
    /// Returns a string for the new post, while UpdateAsync reports only a bool.
    /// </summary>
    Task<string> AddAsync(PostBase post, CancellationToken token);

    Task<bool> UpdateAsync(PostBase post, CancellationToken token = default);

    Task<bool> DeleteAsync(EntityType entityType, string postId, CancellationToken token);

    /// <summary>
    /// Takes no EntityType, unlike most post calls, and returns a plain object.
    /// </summary>
    Task<object> BlockAsync(string postId, CancellationToken cancellationToken);

    /// <summary>
    /// Gear and species come back with AdResponseHeaders beside the list.
    /// </summary>
    Task<(IList<TackleGearProduct> result, AdResponseHeaders adHeaders)> GetGearByPost(string postId, CancellationToken cancellationToken);

    Task<(IList<FishSpeciesSummaryModel> result, AdResponseHeaders adHeaders)> GetSpeciesByPost(string postId, CancellationToken cancellationToken);

    Task<IList<PostEntity>> GeEntitiesToReviewAsync(string postId, EntityType entityType, CancellationToken cancellationToken);

    /// <summary>
    /// pToken is nullable, and the previous page's token goes back in as token. GetPostShares pages
    /// the same way.
    /// </summary>
    Task<(IList<AnglerSummaryModel> result, string? pToken)> GetPostLikes(string postId, EntityType postType, int numberOfItems, string? token, CancellationToken cancellationToken);

    Task<(IList<AnglerSummaryModel> result, string? pToken)> GetPostShares(string postId, EntityType postType, int numberOfItems, string? token, CancellationToken cancellationToken);
}
