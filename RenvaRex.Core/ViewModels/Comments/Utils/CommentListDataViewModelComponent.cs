/*
 * Keeps a post's comments in two parallel forms: a list of top-level models (`_comments`, with
 * replies nested in each model's `Replies`) and a flat observable list of display items in which
 * replies follow their parent. `Initialize` must run first, because it stores the post id and
 * creates the cancellation source that every load and list update reads. Page loads go through
 * `LoadDataAsync`, which fetches a page, advances the pagination token for that direction, then
 * prepends or appends to both lists and rebuilds mention suggestions. The clear methods cancel and
 * replace the token source so that results from an earlier load are dropped. Like and delete edits
 * change items at once and return an action that undoes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Collections;

namespace RenvaRex.Core.ViewModels.Comments.Utils;

public class CommentListDataViewModelComponent : ICommentListDataViewModelComponent
{
    /// <summary>
    /// Direction values passed to the comments service. PREVIOUS loads older comments, which go at
    /// the top of both lists; NEWER loads newer ones, which go at the bottom.
    /// </summary>
    private const int DIRECTION_NEWER = 1;
    private const int DIRECTION_PREVIOUS = 2;

    /// <summary>
    /// Number of comments requested per page.
    /// </summary>
    private const int COMMENTS_PAGE_SIZE = 15;

    private readonly RenvaRex.Core.Services.IPreferences _preferences;
    private readonly RenvaRex.Core.Services.ICommentsService _commentsService;

    private readonly ICommentListItemBuilder _listItemBuilder;

    public ISuggestionsViewModelComponent SuggestionsViewModelComponent { get; }

    /// <summary>
    /// Only top-level models are stored here. Replies live in their parent's `Replies` list, so
    /// lookups by id find only top-level comments.
    /// </summary>
    private readonly List<RenvaRex.Core.Models.Comments.CommentModel> _comments = [];
    public CommentListContext CommentListContext { get; } = new CommentListContext();
    public FAObservableCollection<CommentListItem> CommentsListItems { get; } = new FAObservableCollection<CommentListItem>();

    /// <summary>
    /// Kept so that each replacement token source can be linked to the same lifetime token.
    /// </summary>
    private CancellationToken _aliveToken;

    private string _postId;
    /// <summary>
    /// When both tokens are null, no page has arrived since the last clear. `SetPagination` then
    /// takes its first-page branch.
    /// </summary>
    private string _paginationTokenPrevious;
    private string _paginationTokenNewer;

    /// <summary>
    /// Loads read this token when they start. After a clear has replaced the source, a load still
    /// in flight sees cancellation and applies nothing.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;

    public CommentListDataViewModelComponent(RenvaRex.Core.Services.IPreferences preferences, RenvaRex.Core.Services.ICommentsService commentsService, ICommentListItemBuilder listItemBuilder, ISuggestionsViewModelComponent suggestionsViewModelComponent)
    {
        _preferences = preferences;
        _commentsService = commentsService;
        _listItemBuilder = listItemBuilder;

        SuggestionsViewModelComponent = suggestionsViewModelComponent;
    }

    public async Task Initialize(string postId, RenvaRex.Core.Models.Coordinate contextLocation, CancellationToken aliveToken)
    {
        _postId = postId;
        _aliveToken = aliveToken;
        // The source is linked to `aliveToken`, so ending the alive token also cancels loads.
        _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(aliveToken);
        await SuggestionsViewModelComponent.Initialize(contextLocation, aliveToken);
    }

    /// <summary>
    /// Same as a previous-page load, except that `targetCommentId` is passed to the service.
    /// </summary>
    public async Task LoadCommentsAsync(string targetCommentId)
    {
        // Disposing the returned action resets the loading flag, even if the load throws.
        using (IsLoadingPreviousComments())
        {
            await LoadDataAsync(targetCommentId, DIRECTION_PREVIOUS, _cancellationTokenSource.Token);
        }
    }

    public async Task LoadPreviousCommentsAsync()
    {
        using (IsLoadingPreviousComments())
        {
            await LoadDataAsync(null, DIRECTION_PREVIOUS, _cancellationTokenSource.Token);
        }
    }

    public async Task LoadNewerCommentsAsync()
    {
        using (IsLoadingNewerComments())
        {
            await LoadDataAsync(null, DIRECTION_NEWER, _cancellationTokenSource.Token);
        }
    }

    /// <summary>
    /// Removes the given item from the display list only. `_comments` is left unchanged.
    /// </summary>
    public async Task RemoveCommentAsync(CommentListItem newComment)
    {
        await CommentsListItems
            .BatchUpdate()
            .Remove(newComment)
            .ApplyAsync(_cancellationTokenSource.Token);
    }

    /// <summary>
    /// Top-level comments are appended. A reply to "p1" goes after the last item whose `Id` or
    /// `ParentId` is "p1", i.e. after the parent's last shown reply. `WithAppendFallback` covers
    /// the case where no such item exists.
    /// </summary>
    public async Task<CommentListItem> AddCommentAsync(RenvaRex.Core.Models.Comments.CommentContent content, string parentId)
    {
        var listItem = _listItemBuilder.BuildItem(content, parentId);
        CommentListContext.HasComments = true;
        var pos = string.IsNullOrWhiteSpace(parentId) ?
            ListPosition<CommentListItem>.Append() :
            ListPosition<CommentListItem>
                .Last(c => c.Id == parentId || c.ParentId == parentId)
                .Next()
                .WithAppendFallback();
        await CommentsListItems
            .BatchUpdate()
            .Add(pos, listItem)
            .ApplyAsync(_cancellationTokenSource.Token);

        return listItem;
    }

    /// <summary>
    /// Runs synchronously once the server id is known. A top-level model is added to `_comments`. A
    /// reply model is attached to its parent's `Replies`, and the parent's count goes up by one. If
    /// the parent model is not found, the reply is returned but stored nowhere.
    /// </summary>
    public Task<RenvaRex.Core.Models.Comments.CommentModel> CreateModelForComment(string id, CommentListItem listItem, string parentId)
    {
        listItem.Id = id;
        var model = _listItemBuilder.CreateModel(_postId, id, listItem.RichText, listItem.Medias, parentId);
        if (!model.IsReply)
            _comments.Add(model);
        else
        {
            var parent = _comments.LastOrDefault(c => c.Id == parentId);
            if (parent != null)
            {
                parent.RepliesCount += 1;
                // `Replies` may still be null before the parent's first reply.
                parent.Replies ??= [];
                parent.Replies.Add(model);
            }
        }

        return Task.FromResult(model);
    }

    /// <summary>
    /// Cancels in-flight work and resets the model and pagination state. Then it clears the display
    /// list under the new token.
    /// </summary>
    public async Task ClearAsync()
    {
        var cancellationToken = ClearDataAndRenewToken();
        CommentListContext.HasNewerComments = false;
        await CommentsListItems
            .BatchUpdate()
            .Clear()
            .ApplyAsync(cancellationToken);
    }

    /// <summary>
    /// Both pagination tokens are null after the clear, so the first page sets both the older and
    /// newer flags.
    /// </summary>
    public async Task ClearAndLoadLatestAsync()
    {
        var cancellationToken = ClearDataAndRenewToken();
        using (IsLoadingPreviousComments())
        {
            CommentListContext.HasNewerComments = false;
            await CommentsListItems
                .BatchUpdate()
                .Clear()
                .ApplyAsync(cancellationToken);

            // Passes the fresh token rather than reading the field again.
            await LoadDataAsync(null, DIRECTION_PREVIOUS, cancellationToken);
        }
    }
    private CancellationToken ClearDataAndRenewToken()
    {
        // The old source is cancelled before it is replaced. Any load still holding the old token
        // therefore stops applying results.
        _cancellationTokenSource?.Cancel();
        _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_aliveToken);
        _paginationTokenNewer = null;
        _paginationTokenPrevious = null;
        _comments.Clear();

        return _cancellationTokenSource.Token;
    }

    /// <summary>
    /// Does nothing when no displayed item has that id.
    /// </summary>
    public async Task LoadRepliesAsync(string parentId)
    {
        var commentListItem = CommentsListItems.FirstOrDefault(c => c.Id == parentId);
        if (commentListItem == null)
            return;

        await LoadRepliesAsync(commentListItem);
    }

    public async Task LoadRepliesAsync(CommentListItem commentListItem)
    {
        // Read before the fetch, so that a clear during the await is detected just after it.
        var cancellationToken = _cancellationTokenSource.Token;
        using (var isLoadingReplies = IsLoadingReplies(commentListItem))
        {
            var replies = await _commentsService.GetReplies(_postId, commentListItem.Id, null, cancellationToken);
            if (cancellationToken.IsCancellationRequested)
                return;
            // Replaces the parent model's reply list with the full fetched set.
            _comments
                .FirstOrDefault(c => c.Id == commentListItem.Id)!
                .Replies = replies.ToList();

            var replyListItems = replies
                .Select(c => _listItemBuilder.BuildItem(c, commentListItem.Id))
                .ToList();

            commentListItem.HasLoadedReplies = true;
            // Disposed here so the indicator clears before the items change. It does not wait for
            // the end of the using block.
            isLoadingReplies.Dispose();

            // In one batch, removes any reply items already shown under this parent (for example
            // ones added locally), then inserts all fetched replies right after the parent.
            await CommentsListItems
                .BatchUpdate()
                .Remove(CommentsListItems.WherePosition(i => i.ParentId == commentListItem.Id))
                .Add(ListPosition<CommentListItem>.ItemPos(commentListItem).Next().WithAppendFallback(), replyListItems)
                .ApplyAsync(cancellationToken);
        }
    }

    /// <summary>
    /// The token for the requested direction is sent. A null result or a cancelled token leaves
    /// every list and token untouched, and the callers' using blocks still reset the loading flags.
    /// </summary>
    private async Task LoadDataAsync(string targetCommentId, int direction, CancellationToken cancellationToken)
    {
        var (result, paginationResult) = await _commentsService.GetComments(
            _postId,
            targetCommentId,
            true,
            COMMENTS_PAGE_SIZE,
            direction,
            direction == DIRECTION_PREVIOUS ? _paginationTokenPrevious : _paginationTokenNewer,
            cancellationToken);

        if (result == null || cancellationToken.IsCancellationRequested)
            return;

        SetPagination(direction, paginationResult);

        // Models are stored before the display items, so `GetCommentModel` can find a model once
        // its item is visible.
        SetCommentsListModel(direction, result);
        await SetCommentsListViewItemsAsync(direction, result, cancellationToken);

        CommentListContext.IsLoadingPreviousComments = false;
        CommentListContext.IsLoadingNewerComments = false;

        // Suggestions are not rebuilt if the load was cancelled while the display list was
        // updating.
        if (cancellationToken.IsCancellationRequested)
            return;

        UpdateSuggestions();
    }

    private async Task SetCommentsListViewItemsAsync(int direction, IList<RenvaRex.Core.Models.Comments.CommentModel> result, CancellationToken cancellationToken)
    {
        // Each top-level model expands to its own item followed by items for the replies it
        // already carries.
        var itemsToAdd = result
            .SelectMany(c => _listItemBuilder.BuildItemWithReplies(c))
            .ToList();

        // Stays true while earlier items remain, even when this page is empty.
        CommentListContext.HasComments = itemsToAdd.Any() || CommentsListItems.Any();

        if (direction == DIRECTION_PREVIOUS)
            await CommentsListItems.InsertTopAsync(itemsToAdd, cancellationToken);
        else
            await CommentsListItems.AddRangeAsync(itemsToAdd, cancellationToken);
    }

    private void SetCommentsListModel(int direction, IEnumerable<RenvaRex.Core.Models.Comments.CommentModel> result)
    {
        if (direction == DIRECTION_PREVIOUS)
            _comments.InsertRange(0, result);
        else
            _comments.AddRange(result);
    }

    /// <summary>
    /// Example: a first response with token "t", older = true and newer = null sets both tokens to
    /// "t", with `HasPreviousComments` true and `HasNewerComments` false. After that, each load
    /// updates only its own direction's token and flag.
    /// </summary>
    private void SetPagination(int directionRequested, RenvaRex.Core.Models.Pagination paginationResult)
    {
        if (_paginationTokenPrevious == null && _paginationTokenNewer == null)
        {
            _paginationTokenPrevious = _paginationTokenNewer = paginationResult.Token;
            CommentListContext.HasPreviousComments = paginationResult.HasMoreOlderResults.GetValueOrDefault();
            CommentListContext.HasNewerComments = paginationResult.HasMoreNewerResults.GetValueOrDefault();
            return;
        }

        if (directionRequested == DIRECTION_PREVIOUS)
        {
            _paginationTokenPrevious = paginationResult.Token;
            CommentListContext.HasPreviousComments = paginationResult.HasMoreOlderResults.GetValueOrDefault();
        }
        else
        {
            _paginationTokenNewer = paginationResult.Token;
            CommentListContext.HasNewerComments = paginationResult.HasMoreNewerResults.GetValueOrDefault();
        }
    }

    /// <summary>
    /// Sets the flag now and returns an action that clears it when disposed. The two methods below
    /// follow the same pattern.
    /// </summary>
    private Utilities.DisposableAction IsLoadingPreviousComments()
    {
        var action = new Utilities.DisposableAction(() => CommentListContext.IsLoadingPreviousComments = false);
        CommentListContext.IsLoadingPreviousComments = true;
        return action;
    }

    private Utilities.DisposableAction IsLoadingNewerComments()
    {
        var action = new Utilities.DisposableAction(() => CommentListContext.IsLoadingNewerComments = false);
        CommentListContext.IsLoadingNewerComments = true;
        return action;
    }

    private Utilities.DisposableAction IsLoadingReplies(CommentListItem commentListItem)
    {
        var action = new Utilities.DisposableAction(() => commentListItem.IsLoadingReplies = false);
        commentListItem.IsLoadingReplies = true;
        return action;
    }

    /// <summary>
    /// Optimistic toggle. Example: `UserLikes` false with 4 likes becomes true with 5. The undo
    /// action restores the saved values (false, 4) rather than reversing the change.
    /// </summary>
    public Action ToggleCommentLike(CommentListItem comment)
    {
        var originalUserLikes = comment.UserLikes;
        var originalCount = comment.LikesCount;

        comment.UserLikes = !originalUserLikes;
        comment.LikesCount += originalUserLikes ? -1 : 1;

        return () =>
        {
            comment.UserLikes = originalUserLikes;
            comment.LikesCount = originalCount;
        };
    }

    public Action SetCommentAsDeleted(CommentListItem comment)
    {
        // Originals are captured before `UpdateAsDeleted` changes them, so the undo can restore
        // them.
        var originalContent = comment.RichText;
        var originalImage = comment.Medias;

        //we need to get data first we cannot do it async
        var replies = CommentsListItems
            .Where(c => c.ParentId == comment.Id)
            .Select(c => (c, c.RichText, c.IsDeleted, c.Medias))
            .ToList();

        _listItemBuilder.UpdateAsDeleted(comment);

        foreach (var reply in replies)
            _listItemBuilder.UpdateAsDeleted(reply.c);

        // The undo always sets the comment's `IsDeleted` to false. Each reply gets back its own
        // captured flag, text and media.
        return () =>
        {
            comment.RichText = originalContent;
            comment.Medias = originalImage;
            comment.IsDeleted = false;

            foreach(var reply in replies)
            {
                reply.c.RichText = reply.RichText;
                reply.c.IsDeleted = reply.IsDeleted;
                reply.c.Medias = reply.Medias;
            }
        };
    }

    public async Task SetAuthorAsBlockedAsync(string authorId, bool changedBlockedSate, bool isBlocked)
    {
        // When the blocked state changed, removes every reply item whose parent was written by
        // this author.
        if (changedBlockedSate)
        {
            var blockedParentCommentsIds = CommentsListItems.Where(c => c.Author?.Id == authorId).Select(c => c.Id).ToList();
            await CommentsListItems.RemoveItemsAsync(c => blockedParentCommentsIds.Contains(c.ParentId), _cancellationTokenSource.Token);
        }

        RenvaRex.Core.Models.Comments.CommentModel model = null;
        // Models are looked up only among top-level comments, so for a reply item the model passed
        // is null.
        foreach (var item in CommentsListItems.Where(c => c.Author?.Id == authorId))
        {
            model = _comments.FirstOrDefault(c => c.Id == item.Id);
            _listItemBuilder.UpdateBlockState(item, model, isBlocked);
        }
    }

    /// <summary>
    /// Brings the author's name, photo and level up to date on the post author, on comments the
    /// profile wrote and on mentions of the profile. It also refreshes the matching display items
    /// and rebuilds suggestions.
    /// </summary>
    public void UpdateCommentsForAngler(RenvaRex.Core.Models.Angler.IReadonlyAnglerDetailModel profile)
    {
        var authorName = $"{profile.FirstName} {profile.LastName}";
        if (CommentListContext.PostAuthor?.Id == profile.Id)
            CommentListContext.PostAuthor = new RenvaRex.Core.Models.Common.FAEntity
            {
                Id = profile.Id,
                Description = authorName,
                AccountLevel = profile.AccountLevel,
                Photo = profile.ProfileImage,
                Type = Enums.EntityType.User
            };

        // Goes through nested replies as well as top-level models.
        foreach (var comment in _comments.SelectMany(c => c.Replies ?? Enumerable.Empty<RenvaRex.Core.Models.Comments.CommentModel>()).Union(_comments))
        {
            var updated = false;
            if (comment.IdentityId == profile.Id)
            {
                comment.IdentityImage = profile.ProfileImage;
                comment.IdentityHandle = profile.UserName;
                comment.IdentityName = authorName;
                updated = true;
            }
            // `updated` becomes true whenever mentions exist, even if none match this profile. Any
            // comment that has mentions therefore gets its item refreshed.
            if (comment.Contents?.Mentions != null)
            {
                foreach (var mention in comment.Contents.Mentions.Where(c => c.Id == profile.Id))
                {
                    mention.Photo = profile.ProfileImage;
                    mention.Description = authorName;
                    mention.AccountLevel = profile.AccountLevel;
                }
                // A new `RichText` instance is assigned, carrying the same text and the mention
                // objects edited above.
                comment.Contents = new Models.Text.RichText
                {
                    Text = comment.Contents.Text,
                    Mentions = comment.Contents.Mentions
                };
                updated = true;
            }
            if (updated)
            {
                var listItem = CommentsListItems.FirstOrDefault(c => c.Id == comment.Id);
                if (listItem != null)
                    _listItemBuilder.UpdateAuthorAndContent(listItem, comment);
            }
        }

        UpdateSuggestions();
    }


    /// <summary>
    /// A reply's model is found through its parent's `Replies`, so only one level of nesting is
    /// searched. If the parent model is missing, the result is null.
    /// </summary>
    public RenvaRex.Core.Models.Comments.CommentModel GetCommentModel(CommentListItem comment)
    {
        if (comment.IsReply)
        {
            var topLevel = _comments.FirstOrDefault(c => c.Id == comment?.ParentId);
            if (topLevel == null)
                return null;

            return topLevel.Replies?.FirstOrDefault(c => c.Id == comment?.Id);
        }
        return _comments.FirstOrDefault(c => c.Id == comment?.Id);
    }

    /// <summary>
    /// Climbs `ParentId` links through the display items until it reaches a non-reply. It returns
    /// null if any link is not displayed.
    /// </summary>
    public RenvaRex.Core.Models.Comments.CommentModel GetTopCommentModel(CommentListItem comment)
    {
        if (comment == null)
            return null;

        if (!comment.IsReply)
            return GetCommentModel(comment);

        return GetTopCommentModel(CommentsListItems.FirstOrDefault(c => c.Id == comment.ParentId));
    }

    /// <summary>
    /// Returns the id of the root ancestor. Example: reply r has `ParentId` p, and p has an empty
    /// `ParentId`, so the method returns p. It returns null when a parent along the chain is not
    /// displayed.
    /// </summary>
    public string GetParentIdForReply(CommentListItem comment)
    {
        if (comment == null)
            return null;

        if (string.IsNullOrWhiteSpace(comment.ParentId))
            return comment.Id;

        var parent = CommentsListItems.FirstOrDefault(c => c.Id == comment.ParentId);
        return GetParentIdForReply(parent);
    }

    public void UpdateContext(RenvaRex.Core.Models.Text.RichText postDescription, RenvaRex.Core.Models.Common.FAEntity postAuthor, long postCreationDate)
    {
        _listItemBuilder.UpdateContext(CommentListContext, postDescription, postAuthor, postCreationDate);
    }

    /// <summary>
    /// Seeds suggestions from the post author and the mentions in the post description. Then it
    /// adds the author and mentions of each top-level comment, but not of replies.
    /// </summary>
    private void UpdateSuggestions()
    {
        var suggestions = SuggestionsViewModelComponent.InitialSuggestionsBuilder()
                                                        .AddFromIdentiy(CommentListContext.PostAuthor)
                                                        .AddFromIdenties(CommentListContext.PostDescription?.Mentions);
        foreach (var comment in _comments)
            suggestions = suggestions.AddFromIdentiy(comment.IdentityHandle, comment.AuthorIdentity)
                                     .AddFromIdenties(comment.Contents?.Mentions);

        suggestions.Build();
    }

    public CommentListItem FindCommentItem(string id)
    {
        return CommentsListItems.FirstOrDefault(c => c.Id == id);
    }

    /// <summary>
    /// Returns null when the list is empty.
    /// </summary>
    public CommentListItem LastCommentItem()
    {
        return CommentsListItems.LastOrDefault();
    }
}
