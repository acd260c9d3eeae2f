/*
 * Declares async comment operations on a post: paged fetching with optional replies, reply lookup,
 * creating comments and replies, editing, liking, unliking, deleting and reporting an issue.
 * Creating and reporting return a string, the other changes return a bool, and every write call
 * lets its CancellationToken default.
 */
using RenvaRex.Core.Models.Comments;

namespace RenvaRex.Core.Services;

public interface ICommentsService
{
    /// <summary>
    /// This fetch and GetReplies are the only members whose CancellationToken is required, and this
    /// one returns its items paired with a Models.Pagination.
    /// </summary>
    Task<(IList<CommentModel> Items, Models.Pagination Pagination)> GetComments(string postId,
        string targetCommentId,
        bool loadReplies,
        int numberOfItems,
        int direction,
        string token,
        CancellationToken cancellationToken);

    Task<IList<CommentModel>> GetReplies(string postId, string commentId, string targetReplyId, CancellationToken cancellationToken);
    Task<string> CreateComment(string postId, CommentContent content, CancellationToken cancellationToken = default);
    Task<string> CreateReply(string postId, string parentId, CommentContent content, CancellationToken cancellationToken = default);
    Task<bool> UpdateComment(string id, string postId, string parentId, CommentContent content, CancellationToken cancellationToken = default);
    Task<bool> LikeComment(string id, string postId, CancellationToken cancellationToken = default);
    Task<bool> UnlikeComment(string id, string postId, CancellationToken cancellationToken = default);
    Task<bool> DeleteComment(string id, string postId, CancellationToken cancellationToken = default);
    Task<string> ReportCommentIssue(string id, string postId, int reportReasonType, string reason, CancellationToken cancellationToken = default);
}
