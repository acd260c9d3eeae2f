/*
 * User actions on comments. Initialize receives the list data component, post type, post id, a
 * close callback and a cancellation token. The other methods post edits and new comments, toggle
 * likes and blocking, delete, and retry uploads.
 */
using RenvaRex.Core.Models.Comments;
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.ViewModels.Comments.Utils;

public interface ICommentOperationsService
{
    Task Initialize(
        ICommentListDataViewModelComponent listDataComponent,
        EntityType postType,
        string postId,
        Func<Task> closeAction,
        CancellationToken aliveToken);
    Task PostCommentEditAsync(CommentListItem comment, CommentContent content);
    /// <summary>
    /// Takes a callback for selecting a comment and returns a CommentListItem.
    /// </summary>
    Task<CommentListItem> PostNewCommentAsync(CommentContent content, CommentListItem parent, Action<CommentListItem> selectComment);
    Task ToggleLikeAsync(CommentListItem comment);
    Task ToggleBlockAnglerAsync(CommentListItem comment);
    Task DeleteCommentAsync(CommentListItem comment);
    Task RetryUploadAsync(CommentListItem comment);
}
