/*
 * The data side of a comment list. Initialize takes a post id, a context location and a
 * cancellation token. Other methods load, page, clear, add and remove items in an observable
 * collection, build comment models from items, and find items by id. They also update like,
 * deleted, blocked and author state, and the post context.
 */
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Comments;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.ViewModels.Comments.Utils;

public interface ICommentListDataViewModelComponent
{
    ISuggestionsViewModelComponent SuggestionsViewModelComponent { get; }
    CommentListContext CommentListContext { get; }
    FAObservableCollection<CommentListItem> CommentsListItems { get;}

    Task Initialize(string postId, Coordinate contextLocation, CancellationToken aliveToken);
    /// <summary>
    /// Both the target comment id and the parent id are nullable, so loads can run without either.
    /// </summary>
    Task LoadCommentsAsync(string? targetCommentId);
    Task LoadRepliesAsync(string? parentId);
    Task LoadRepliesAsync(CommentListItem? commentListItem);
    Task LoadNewerCommentsAsync();
    Task LoadPreviousCommentsAsync();
    Task ClearAsync();
    Task ClearAndLoadLatestAsync();
    Task RemoveCommentAsync(CommentListItem newComment);
    Task<CommentListItem> AddCommentAsync(CommentContent content, string? parentId);

    Task<CommentModel> CreateModelForComment(string id, CommentListItem listItem, string? parentId);
    CommentModel GetCommentModel(CommentListItem comment);
    CommentModel GetTopCommentModel(CommentListItem comment);
    CommentListItem? FindCommentItem(string id);
    CommentListItem? LastCommentItem();
    /// <summary>
    /// These return an Action instead of a Task, so any work it holds runs only when the caller
    /// invokes it.
    /// </summary>
    Action ToggleCommentLike(CommentListItem comment);
    Action SetCommentAsDeleted(CommentListItem comment);
    Task SetAuthorAsBlockedAsync(string authorId, bool changedBlockedSate, bool isBlocked);
    void UpdateCommentsForAngler(IReadonlyAnglerDetailModel profile);
    string? GetParentIdForReply(CommentListItem comment);
    void UpdateContext(RichText postDescription, FAEntity postAuthor, long postCreationDate);
}
