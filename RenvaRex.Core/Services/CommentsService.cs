/*
 * Builds relative "comment" routes and passes them to the inherited GetData, GetPaginatedData,
 * PostData, PutData and DeleteData helpers; no state is kept. Every route carries the post id as a
 * query argument, and replies sit under the parent comment's id in the path. Liking and unliking
 * share one route and differ only in the HTTP verb. The ids are put into the URLs as they are
 * given.
 */
using RenvaRex.Core.Models.Comments;
using RenvaRex.Core.Models.ReportIssue;

namespace RenvaRex.Core.Services;

/// <summary>
/// Client for the comment endpoints ("comment/..." routes of the REST base). Every call names the
/// post the comment belongs to; replies are comments with a parent comment.
/// </summary>
public class CommentsService : ApiService, ICommentsService
{
    public CommentsService(INetworking networking, IRestService restService, IJsonService jsonService)
        : base(networking, restService, jsonService)
    {
    }

    /// <summary>
    /// The paging sends the token, the page size and the direction; the answer's Pagination says
    /// which way more comments remain.
    /// </summary>
    public async Task<(IList<CommentModel> Items, Models.Pagination Pagination)> GetComments(string postId,
        string targetCommentId,
        bool loadReplies,
        int numberOfItems,
        int direction,
        string token,
        CancellationToken cancellationToken)
    {
        // Interpolating the bool prints "True" or "False". A null targetCommentId leaves an empty
        // "targetCommentId=" argument instead of leaving it out.
        var url = $"comment?postId={postId}&targetCommentId={targetCommentId}&loadReplies={loadReplies}";

        // The direction is passed on unchanged together with the page size and the token, and the
        // result carries both the items and the Pagination.
        return await GetPaginatedData<IList<CommentModel>>(url, numberOfItems, direction, token, cancellationToken);
    }

    public Task<IList<CommentModel>> GetReplies(string postId, string commentId, string targetReplyId, CancellationToken cancellationToken)
    {
        // These are unpaged: one call returns the replies of the comment in the path. A null
        // targetReplyId is sent as an empty value.
        var url = $"comment/{commentId}/replies?postId={postId}&targetReplyId={targetReplyId}";

        return GetData<IList<CommentModel>>(url, cancellationToken);
    }

    public Task<string> CreateComment(string postId, CommentContent content, CancellationToken cancellationToken = default)
    {
        // The same CommentContent body serves both top-level comments and replies; only the route
        // differs.
        return PostData<string, CommentContent>($"comment?postId={postId}", content, cancellationToken);
    }

    public Task<string> CreateReply(string postId, string parentId, CommentContent content, CancellationToken cancellationToken = default)
    {
        // The parent comment's id in the path is what makes this a reply.
        return PostData<string, CommentContent>($"comment/{parentId}/replies?postId={postId}", content, cancellationToken);
    }

    public Task<bool> UpdateComment(string id, string postId, string parentId, CommentContent content, CancellationToken cancellationToken = default)
    {
        // Both the post id and the parent id are needed to locate the comment. For a top-level
        // comment, a null parentId is sent as "parentId=".
        return PutData<bool, CommentContent>($"comment/{id}?postId={postId}&parentId={parentId}", content, cancellationToken);
    }

    public Task<bool> LikeComment(string id, string postId, CancellationToken cancellationToken = default)
    {
        // The body is an empty string, because the route alone identifies the like.
        return PostData<bool>($"comment/{id}/like?postId={postId}", string.Empty, cancellationToken);
    }

    public Task<bool> UnlikeComment(string id, string postId, CancellationToken cancellationToken = default)
    {
        // This uses the same route as LikeComment, and the DELETE verb is what removes the like.
        return DeleteData<bool>($"comment/{id}/like?postId={postId}", cancellationToken);
    }

    public Task<bool> DeleteComment(string id, string postId, CancellationToken cancellationToken = default)
    {
        return DeleteData<bool>($"comment/{id}?postId={postId}", cancellationToken);
    }

    public Task<string> ReportCommentIssue(string id, string postId, int reportReasonType, string reason, CancellationToken cancellationToken = default)
    {
        // The numeric reason type and the free text travel together in one payload.
        var payload = new ReportIssuePayload
        {
            ReportType = reportReasonType,
            Text = reason
        };

        return PostData<string, ReportIssuePayload>($"comment/{id}/report?postId={postId}", payload, cancellationToken);
    }
}
