/*
 * Carries out user actions on a post's comment list: liking, deleting, blocking an author, editing
 * and posting comments, and retrying media uploads. Most actions change the list component first
 * so the screen reacts at once, then call the comments service through the retry service and undo
 * the local change if the call fails. Initialize must run before any operation that touches the
 * list or the post, because it stores the list component, post id, post type, close callback and
 * lifetime token they read. Successful changes are broadcast as comment messages, and attached
 * media go to the outbox, whose events keep an item's upload flags current until the lifetime
 * token is cancelled.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Comments;
using RenvaRex.Core.Models.Outbox;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages.Post;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Home.Utils;
using RenvaRex.Core.Resources;

namespace RenvaRex.Core.ViewModels.Comments.Utils
{
    public class CommentOperationsService : ICommentOperationsService
    {
        readonly ICommentsService _commentsService;
        readonly IRetryableService _retryableService;
        readonly IFAMvxMessenger _messenger;
        readonly IBlockHelper _blockHelper;
        readonly IBannerFeedbackService _bannerFeedbackService;
        readonly IMediaOutbox _mediaOutboxService;
        readonly INetworking _networking;
        readonly IUserInteraction _userInteraction;
        /// <summary>
        /// Set by Initialize rather than the constructor, so it stays null until Initialize has
        /// run.
        /// </summary>
        ICommentListDataViewModelComponent _listDataComponent;
        System.Func<Task> _closeAction;
        /// <summary>
        /// Lifetime of the screen; its cancellation detaches the outbox handlers attached in
        /// SubmitMediaForUpload.
        /// </summary>
        CancellationToken _aliveToken;
        EntityType _postType;
        string _postId;
        public CommentOperationsService(ICommentsService commentsService, IRetryableService retryableService, IFAMvxMessenger messenger, IBlockHelper blockHelper, IBannerFeedbackService bannerFeedbackService,
            IMediaOutbox mediaOutbox, INetworking networking, IUserInteraction userInteraction)
        {
            _commentsService = commentsService;
            _retryableService = retryableService;
            _messenger = messenger;
            _blockHelper = blockHelper;
            _bannerFeedbackService = bannerFeedbackService;
            _mediaOutboxService = mediaOutbox;
            _networking = networking;
            _userInteraction = userInteraction;
        }

        /// <summary>
        /// Only stores its arguments and completes synchronously.
        /// </summary>
        public Task Initialize(ICommentListDataViewModelComponent listDataComponent, EntityType postType, string postId, System.Func<Task> closeAction, CancellationToken aliveToken)
        {
            _postId = postId;
            _postType = postType;
            _aliveToken = aliveToken;
            _closeAction = closeAction;
            _listDataComponent = listDataComponent;
            return Task.CompletedTask;
        }

        public async Task ToggleLikeAsync(CommentListItem comment)
        {
            // Captured before the local toggle so the server call is chosen from the state the
            // user saw: true leads to UnlikeComment, false to LikeComment.
            var originalUserLikes = comment.UserLikes;
            var revertToggle = _listDataComponent.ToggleCommentLike(comment);
            // If the service call returns false or throws, ExecuteAsync invokes revertToggle to
            // restore the list.
            await ExecuteAsync(revertToggle, async () =>
            {
                if (originalUserLikes)
                {
                    return await _commentsService.UnlikeComment(comment.Id, _postId);
                }
                else
                {
                    return await _commentsService.LikeComment(comment.Id, _postId);
                }
            });
        }

        public async Task DeleteCommentAsync(CommentListItem comment)
        {
            // The comment is marked deleted in the list first; if the delete fails,
            // revertDeleteState undoes that and the method returns without publishing anything.
            var revertDeleteState = _listDataComponent.SetCommentAsDeleted(comment);
            if (!await ExecuteAsync(revertDeleteState, async () =>
            {
                return await _commentsService.DeleteComment(comment.Id, _postId);
            }))
            {
                return;
            }

            var commentModel = _listDataComponent.GetCommentModel(comment);
            // A top-level deletion is announced as Deleted; for a reply the parent's model is
            // updated instead, and the message carries the reply's model with the DeletedReply
            // action.
            if (!comment.IsReply)
            {
                _messenger.Publish(new CommentMessage(this, commentModel, CommentMessageAction.Deleted));
            }
            else
            {
                var commentParentModel = _listDataComponent.GetTopCommentModel(comment);
                commentParentModel.RepliesCount--;
                // If Replies is null the ?. skips the removal, while the count above has still
                // dropped by one.
                commentParentModel.Replies?.RemoveAll(c => c.Id == comment.Id);
                _messenger.Publish(new CommentMessage(this, commentModel, CommentMessageAction.Updated, CommentUpdateAction.DeletedReply));
            }
        }

        public async Task ToggleBlockAnglerAsync(CommentListItem comment)
        {
            var authorId = comment.Author.Id;
            // The helper gets the current state and returns the resulting one; comparing them
            // shows whether the toggle took effect, e.g. blocked true and result true gives
            // wasBlockedStateChanged false.
            var newBlockState = await _blockHelper.TryToggleBlockAsync(authorId, comment.IsOwnerBlockedOrSuspended);

            var wasBlockedStateChanged = comment.IsOwnerBlockedOrSuspended != newBlockState;
            await _listDataComponent.SetAuthorAsBlockedAsync(authorId, wasBlockedStateChanged, newBlockState);
        }

        /// <summary>
        /// Sends only the first attached media of a saved comment to the outbox and follows it
        /// through outbox events. It returns once the item is submitted and the handlers are
        /// attached, not when the upload ends; the handlers later clear MediaUploadInProgress when
        /// nothing is pending for the entity, or set FailedImageUpload when this item's serial
        /// number fails.
        /// </summary>
        private async Task SubmitMediaForUpload(string commentId, CommentContent content, CommentListItem item)
        {
            var media = content.Media?.FirstOrDefault();
            if (media == null)
            {
                return;
            }

            // We don't need to process Giphy images on this code
            if (media.Type == MediaTypes.Giphy)
            {
                return;
            }
            // People may try to leave the screen after pressing publish before any backround process catches the first image so I need to show the sync icon from
            // the beginning. This is done before the submission so if users leave the screen before this sumbission I don't need to check anything. I need to
            // check the action immediately after the process because if the user goes back to the comment or the reply where he clicked publish I need to make
            // sure this is still visible.
            item.MediaUploadInProgress = true;

            // The outbox key joins post and comment ids, e.g. post "p1" and comment "c9" give
            // "p1_c9"; the batch handler checks pending work by this key.
            var entityId = $"{_postId}_{commentId}";
            var serialNumber = await _mediaOutboxService.SubmitForUpload(media, BlobContainers.Comment, content.RichText?.ToString(), EntityType.Comment, entityId, false, true);

            // Declared before the local functions so cleanupOutboxSubscription can capture it; it
            // holds the default registration until the handlers are attached and Register assigns
            // it.
            var cleanUpOnDeath = default(CancellationTokenRegistration);
            void cleanupOutboxSubscription()
            {
                _mediaOutboxService.BatchUploadFinished -= mediaOutboxBatchUploadFinished;
                _mediaOutboxService.ItemUploadFailed -= mediaOutboxItemUploadFailed;
                cleanUpOnDeath.Dispose();
            }

            // Fires for every batch, not just this comment's, so it clears the flag and detaches
            // only once this entity has nothing pending.
            void mediaOutboxBatchUploadFinished(MediaOutboxBatch batch)
            {
                if (_aliveToken.IsCancellationRequested)
                {
                    cleanupOutboxSubscription();
                    return;
                }
                if (!_mediaOutboxService.IsItemPending(entityId))
                {
                    item.MediaUploadInProgress = false;

                    cleanupOutboxSubscription();
                }
            }

            // Failures of other items are ignored by serial number. On a match it flags the
            // failure but stays subscribed, so the batch handler can still clear the progress flag
            // after RetryUploadAsync reprocesses the outbox.
            void mediaOutboxItemUploadFailed(MediaOutboxItem outboxItem)
            {
                if (_aliveToken.IsCancellationRequested)
                {
                    cleanupOutboxSubscription();
                    return;
                }
                if (outboxItem?.SerialNumber != serialNumber)
                {
                    return;
                }

                item.MediaUploadInProgress = false;
                item.FailedImageUpload = true;
            }

            _mediaOutboxService.BatchUploadFinished += mediaOutboxBatchUploadFinished;
            _mediaOutboxService.ItemUploadFailed += mediaOutboxItemUploadFailed;

            // Cancelling the token detaches both handlers even if no event ever arrives; if the
            // token is already cancelled, Register runs the cleanup at once.
            cleanUpOnDeath = _aliveToken.Register(cleanupOutboxSubscription);
        }

        /// <summary>
        /// Without a connection it only shows an alert and leaves the failed state as it is.
        /// Otherwise it resets both flags and asks the outbox to process its queue; the handlers
        /// still attached from SubmitMediaForUpload then update the flags.
        /// </summary>
        public async Task RetryUploadAsync(CommentListItem comment)
        {
            if (!_networking.IsInternetConnected)
            {
                _userInteraction.LowPriorityAlert(Strings.NoNetworkMessage);
                return;
            }
            comment.FailedImageUpload = false;
            comment.MediaUploadInProgress = true;
            await _mediaOutboxService.Process();
        }

        public async Task PostCommentEditAsync(CommentListItem comment, CommentContent content)
        {
            var commentModel = _listDataComponent.GetCommentModel(comment);
            // Snapshot of the stored text and media, written back if the server update fails.
            var previousContent = new CommentContent()
            {
                RichText = commentModel.Contents,
                Media = commentModel.Media
            };

            // The edited content is shown before the server call; the same method restores the
            // snapshot on failure.
            RefreshLocalCache(content, comment, commentModel);

            // PostInProgress sets the item's flag now and clears it when the block ends, whether
            // the call succeeds, fails or throws.
            using (PostInProgress(comment))
            {
                if (await GetRetryableContext<bool>().Execute(() => _commentsService.UpdateComment(comment.Id, _postId, comment.ParentId, content)))
                {
                    // Update Comment to servers Image content
                    await SubmitMediaForUpload(comment.Id, content, comment);
                    _messenger.Publish(new CommentMessage(this, commentModel, CommentMessageAction.Updated));
                }
                else
                {
                    RefreshLocalCache(previousContent, comment, commentModel);
                }
            }
        }

        public async Task<CommentListItem> PostNewCommentAsync(CommentContent content, CommentListItem parent, System.Action<CommentListItem> selectComment)
        {
            // A blank parent id means a top-level comment; any other value makes the new item a
            // reply under that id.
            var parentId = _listDataComponent.GetParentIdForReply(parent);
            var isReply = !string.IsNullOrWhiteSpace(parentId);

            // The item is added to the list and selected before the server call, so it shows at
            // once.
            var newCommentListItem = await _listDataComponent.AddCommentAsync(content, parentId);
            selectComment?.Invoke(newCommentListItem);

            using (PostInProgress(newCommentListItem))
            {
                // Insert comment to server
                var newCommentId = await GetRetryableContext<string>().Execute(() =>
                {
                    if (!isReply)
                    {
                        return _commentsService.CreateComment(_postId, content);
                    }
                    else
                    {
                        return _commentsService.CreateReply(_postId, parentId, content);
                    }
                });

                // A null or empty id counts as failure and removes the placeholder item. On
                // success the media is submitted under the server's id, a model is built for the
                // item, the comment milestone is recorded and a Created or AddedReply message is
                // published.
                if (!string.IsNullOrEmpty(newCommentId))
                {
                    // Submit image for upload
                    await SubmitMediaForUpload(newCommentId, content, newCommentListItem);

                    var newComment = await _listDataComponent.CreateModelForComment(newCommentId, newCommentListItem, parentId);

                    _bannerFeedbackService.ProcessContentMilestone(BannerFeedbackContentMilestone.CommentedPost);
                    var message = isReply ? new CommentMessage(this, newComment, CommentMessageAction.Updated, CommentUpdateAction.AddedReply) :
                        new CommentMessage(this, newComment, CommentMessageAction.Created);
                    _messenger.Publish(message);
                }
                else
                {
                    // If unable to post to server. Remove form UI
                    await _listDataComponent.RemoveCommentAsync(newCommentListItem);
                }

                // The item is returned in both cases, even after it has been removed from the
                // list.
                return newCommentListItem;
            }
        }

        /// <summary>
        /// Returns a disposable that clears PostInProgress; the flag is set only once that
        /// disposable exists.
        /// </summary>
        private DisposableAction PostInProgress(CommentListItem listItem)
        {
            var disposable = new DisposableAction(() =>
            {
                listItem.PostInProgress = false;
            });
            listItem.PostInProgress = true;
            return disposable;
        }

        /// <summary>
        /// Builds a fresh retry context per call: errors are shown to the user with the post type
        /// as context and the API message as the default text. After display, codes P-001 or P-002
        /// publish a delete message for the post and run the close callback.
        /// </summary>
        private IRetryableContext<T> GetRetryableContext<T>()
        {
            return _retryableService.WithOptions<T>()
                .SetErrorHandlingType(ErrorHandlingType.Display)
                .ConfigureErrorCodeManager(e =>
                {
                    e.SetEntityType(_postType)
                        .ShowApiExceptionErrorMessageAsDefaultMessage();
                })
                .SetAfterDisplayTask(async ase =>
                {
                    if (ase?.ErrorCode == "P-002" || ase?.ErrorCode == "P-001")
                    {
                        _messenger.Publish(new PostMessage(this, PostMessage.Action.Delete, _postType.CreateEmptyPostFromId(_postId)));
                        await _closeAction();
                    }
                });
        }

        /// <summary>
        /// The revert runs in finally, so it happens both when the action returns false and when it
        /// throws; an exception still reaches the caller. Example: the action returns false,
        /// revertIfFail runs and false is returned.
        /// </summary>
        private async Task<bool> ExecuteAsync(System.Action revertIfFail, System.Func<Task<bool>> action)
        {
            var success = false;
            try
            {
                success = await _retryableService.ExecuteApiAsync(action);
                return success;
            }
            finally
            {
                if (!success)
                {
                    revertIfFail();
                }
            }
        }

        /// <summary>
        /// Writes content into both the list item and its stored model and marks the item modified;
        /// it serves both the edit and the rollback, so a rollback still leaves IsModified true.
        /// </summary>
        private void RefreshLocalCache(CommentContent content, CommentListItem editingComment, CommentModel commentModel)
        {
            editingComment.RichText = content.RichText;
            editingComment.Medias = content.Media;
            editingComment.IsModified = true;

            // Set this because the comment here wasn't modified directly from item mvp,
            // so the comment object in repository does not have the same address anymore.
            // Also, we don't extend commentmodel into poco item, because of the textviewmodel field.
            commentModel.Contents = content.RichText;
            commentModel.Media = content.Media;
        }
    }
}
