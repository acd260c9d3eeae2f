/*
 * Carries out the actions a feed's rows ask for. Each public action runs inside ExecuteProtected,
 * and the options menu starts its actions without waiting for them. Initialize must run before the
 * actions that change the feed's lists: deleting a post and removing recommendations. A like
 * changes the row at once and is undone if the server call fails. After ViewDestroy, deleting
 * still reaches the server and publishes its message but skips the local lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.Utilities.Messages.Post;
using RenvaRex.Core.Utilities.Posts;
using RenvaRex.Core.ViewModels.Comments;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;
using RenvaRex.Core.ViewModels.Likes;
using RenvaRex.Core.ViewModels.Post;
using RenvaRex.Core.ViewModels.PostInteractions;
using RenvaRex.Core.Lists.Collections;

namespace RenvaRex.Core.ViewModels.Components
{
    /// <summary>
    /// What a feed row offers: like, share, the options menu (report, delete, follow the author),
    /// and the screens behind a row (the post, its author, comments, likes and shares). The feed's
    /// models come through the loader given to Initialize, so a like or a delete changes both the
    /// row and its model.
    /// </summary>
    public class FeedViewModelComponent : BaseViewModelComponent, IFeedViewModelComponent
    {
        private readonly IPostService _postService;
        private readonly ISharingHelper _sharingHelper;
        private readonly IPostItemBuilder _postItemBuilder;
        private readonly IContextMenu _contextMenu;
        private readonly IDetailsNavigationService _detailsNavigationService;
        private readonly IBrowserNavigationService _browserNavigationService;

        /// <summary>
        /// Set by Initialize and set back to null by ViewDestroy. DeletePost checks both fields for
        /// null.
        /// </summary>
        private IFeed _viewModel;
        private Func<IList<FeedItem>> _modelLoader;

        public FeedViewModelComponent(
            ICoreServices coreServices,
            IFeedListItemBuilder feedListItemBuilder,
            IPostService postService,
            ISharingHelper sharingHelper,
            IPostItemBuilder postItemBuilder,
            IContextMenu contextMenu,
            IDetailsNavigationService detailsNavigationService,
            IBrowserNavigationService browserNavigationService)
            : base(coreServices)
        {
            FeedListItemBuilder = feedListItemBuilder;
            _postService = postService;
            _sharingHelper = sharingHelper;
            _postItemBuilder = postItemBuilder;
            _contextMenu = contextMenu;
            _detailsNavigationService = detailsNavigationService;
            _browserNavigationService = browserNavigationService;
        }

        public IFeedListItemBuilder FeedListItemBuilder { get; }

        /// <summary>
        /// The screen the feed belongs to, for tracking where a navigation came from.
        /// </summary>
        public string Source { get; set; }

        public void Initialize(IFeed viewModel, Func<IList<FeedItem>> modelLoader)
        {
            // Null arguments throw ArgumentNullException, so a component that was initialized
            // always starts with both references set.
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            _modelLoader = modelLoader ?? throw new ArgumentNullException(nameof(modelLoader));
        }

        /// <summary>
        /// The post's model, not the row, is what gets shared.
        /// </summary>
        public Task SharePost(FeedPostItem postFeedItem) => ExecuteProtected(async () =>
        {
            await _sharingHelper.SharePost(postFeedItem.SourceItem);
        });

        /// <summary>
        /// Own posts can be deleted; others' can be reported and their author followed or
        /// unfollowed. A community admin may also remove a member's post.
        /// </summary>
        public void ShowOptions(FeedPostItem postFeedItem, bool allowRemove, bool allowFollow, bool allowStaffPick, bool allowPinning, bool? isCommunityPostWithAdminPrivileges = null)
        {
            var model = postFeedItem.SourceItem;
            // A post counts as the user's own only when both user ids are non-null and equal. A
            // missing model or a missing UserId makes it someone else's post.
            var isOwnPost = model?.UserId != null && model.UserId == _coreServices.Preferences.UserId;
            var items = new List<MenuItem>();

            // Delete is offered for own posts, when the caller allows removal, or when the admin
            // flag is exactly true. A null admin flag counts as false.
            if (isOwnPost || allowRemove || isCommunityPostWithAdminPrivileges == true)
            {
                // The menu action does not wait for the deletion. Errors are left to
                // ExecuteProtected inside DeletePost.
                items.Add(new MenuItem { Id = "delete", Title = Strings.Delete, IsDestructive = true, Action = () => DeletePost(postFeedItem).FireAndForget() });
            }

            // Every menu gets at least one item: own posts always get Delete, and other posts
            // always get Report. For example, another user's post with allowRemove and allowFollow
            // and a known author lists Delete, Report and Follow, in that order.
            if (!isOwnPost)
            {
                items.Add(new MenuItem { Id = "report", Title = Strings.ReportPost, IsDestructive = true, Action = () => ReportPost(postFeedItem).FireAndForget() });

                // Follow needs both the caller's permission and an author identity on the model.
                if (allowFollow && model?.IdentityId != null)
                {
                    items.Add(new MenuItem { Id = "follow", Title = Strings.Common_Follow, Action = () => FollowAuthor(postFeedItem).FireAndForget() });
                }
            }

            _contextMenu.Show(new MenuArgs { Items = items });
        }

        public Task ShowPostDetailsWithPhoto(FeedPostItem postFeedItem, int imageIndex) => ExecuteProtected(async () =>
        {
            await _coreServices.NavigationService.Navigate<PostDetailViewModel, PostDetailViewModel.Parameters>(
                new PostDetailViewModel.Parameters { PostId = postFeedItem.Id, PostType = postFeedItem.Type });
        });

        public Task ShowIdentityProfile(FeedPostItem postFeedItem) => ExecuteProtected(async () =>
        {
            var model = postFeedItem.SourceItem;
            // Without a model or an author identity, nothing is opened.
            if (string.IsNullOrEmpty(model?.IdentityId))
            {
                return;
            }

            await _detailsNavigationService.ShowDetailsAsync(new FAEntity { Id = model.IdentityId, Type = model.IdentityType, Description = model.IdentityName });
        });

        public Task ShowAllComments(FeedPostItem postFeedItem) => ExecuteProtected(async () =>
        {
            var model = postFeedItem.SourceItem;
            // A missing model gives a null user id, a creation date of 0 and no author entity.
            await _coreServices.NavigationService.Navigate<CommentsViewModel, CommentsViewModel.Parameters>(new CommentsViewModel.Parameters
            {
                PostId = postFeedItem.Id,
                PostType = postFeedItem.Type,
                PostUserId = model?.UserId,
                PostDescription = postFeedItem.PostDescription,
                PostCreationDate = model?.CreationDate ?? 0,
                PostAuthor = model == null ? null : new FAEntity { Id = model.IdentityId, Type = model.IdentityType, Description = model.IdentityName, Photo = model.IdentityImage, AccountLevel = model.IdentityAccountLevel },
            });
        });

        public Task ShowShares(FeedPostItem postFeedItem) => ExecuteProtected(async () =>
        {
            await _coreServices.NavigationService.Navigate<InteractionsListViewModel, InteractionsListViewModel.Parameters>(
                new InteractionsListViewModel.Parameters { PostId = postFeedItem.Id, PostType = postFeedItem.Type });
        });

        public Task ShowLikes(FeedPostItem postFeedItem) => ExecuteProtected(async () =>
        {
            await _coreServices.NavigationService.Navigate<LikesListViewModel, LikesListViewModel.Parameters>(
                new LikesListViewModel.Parameters { PostId = postFeedItem.Id, PostType = postFeedItem.Type });
        });

        /// <summary>
        /// The row flips at once; when the server refuses, it flips back.
        /// </summary>
        public Task ToggleLike(FeedPostItem entity, CancellationToken cancellationToken) => ExecuteProtected(async () =>
        {
            // Taps on posts that do not allow likes change nothing.
            if (!entity.AllowLikes)
            {
                return;
            }

            var like = !entity.Liked;
            // The row changes before the server call, so the tap shows at once.
            ApplyLike(entity, like);
            try
            {
                await _postService.ToggleLikeAsync(entity.Type, entity.Id, like, cancellationToken);
            }
            catch
            {
                // The flip is undone before the exception is rethrown to ExecuteProtected. For
                // example, an unliked row with 3 likes shows liked with 4 likes, and goes back to
                // unliked with 3 when the call fails.
                ApplyLike(entity, !like);
                throw;
            }
        });

        public Task EntitySelectedOnText(FAEntity entity) => ExecuteProtected(async () =>
        {
            if (entity != null)
            {
                await _detailsNavigationService.ShowDetailsAsync(entity);
            }
        });

        public Task AdvertisementItemSelected(FeedPostItem postFeedItem) => OpenUrl(postFeedItem);

        public Task CustomAdItemSelected(FeedPostItem postFeedItem) => OpenUrl(postFeedItem);

        public Task RecommendationAction(FeedRecommendationItem feedRecommendationItem) => ExecuteProtected(async () =>
        {
            // The follow flag is flipped only after the call returns. A failed call leaves it as
            // it was.
            var wasFollowing = feedRecommendationItem.IsActionExecuted;
            await _coreServices.FollowHelper.ToggleFollowAsync(feedRecommendationItem.Id, feedRecommendationItem.EntityType, wasFollowing);
            feedRecommendationItem.IsActionExecuted = !wasFollowing;
        });

        public Task RecommendationSelected(FeedRecommendationItem feedRecommendationItem) => ExecuteProtected(async () =>
        {
            await _detailsNavigationService.ShowDetailsAsync(new FAEntity { Id = feedRecommendationItem.Id, Type = feedRecommendationItem.EntityType });
        });

        public Task RecommendationRemove(FeedRecommendationItem feedRecommendationItem, CancellationToken cancellationToken) => ExecuteProtected(async () =>
        {
            var parent = feedRecommendationItem.Parent;
            if (parent?.Recommendations == null)
            {
                return;
            }

            await parent.Recommendations.RemoveAsync(feedRecommendationItem, cancellationToken);
            // When its last recommendation is gone, the recommendation group's own row is removed
            // from the feed too.
            if (parent.Recommendations.Count == 0)
            {
                await _viewModel.Items.RemoveAsync(parent, cancellationToken);
            }
        });

        public Task DisplayItemDebugInfo(FeedPostItem postFeedItem) => ExecuteProtected(async () =>
        {
            // Shows the row's type, id and response id, for example "Type Id (ResponseId)".
            await _coreServices.UserInteraction.LowPriorityAlertAsync($"{postFeedItem.Type} {postFeedItem.Id} ({postFeedItem.ResponseId})");
        });

        public void ViewDestroy()
        {
            // Drops both references. Afterwards DeletePost still deletes on the server but skips
            // the local lists.
            _viewModel = null;
            _modelLoader = null;
        }

        private void ApplyLike(FeedPostItem item, bool like)
        {
            var model = item.SourceItem;
            item.Liked = like;
            // The count cannot go below 0. For example, unliking with a count of 0 leaves 0.
            item.LikeCount = Math.Max(0, item.LikeCount + (like ? 1 : -1));
            if (model != null)
            {
                // The model is given the same like flag and count, so anything later built from it
                // shows the same state as the row.
                model.LikeFlag = like;
                model.LikesCount = item.LikeCount;
                item.LikesCountText = _postItemBuilder.BuildLikeCountText(model);
                // The count shows only when the post allows likes and has at least one.
                item.ShowLikesCount = !model.DisallowLikes && model.LikesCount > 0;
            }
        }

        private Task ReportPost(FeedPostItem postFeedItem) => ExecuteProtected(async () =>
        {
            await _coreServices.NavigationService.Navigate<ReportIssueViewModel, ReportIssueViewModel.Parameters>(new ReportIssueViewModel.Parameters
            {
                Id = postFeedItem.Id,
                PostType = (int)postFeedItem.Type,
                ReportEntityType = ReportIssueViewModel.ReportIssueEntityType.Post,
            });
        });

        /// <summary>
        /// After the user confirms, the post is deleted, taken out of the feed and announced.
        /// </summary>
        private Task DeletePost(FeedPostItem postFeedItem) => ExecuteProtected(async () =>
        {
            var confirmed = await _coreServices.UserInteraction.ShowConfirmCancelAsync(
                Strings.AreYouSureYouWantToDeleteThisPostQuestionMark, Strings.Delete, Strings.Cancel);
            // A cancelled confirmation leaves the post untouched.
            if (!confirmed)
            {
                return;
            }

            // After ViewDestroy there is no screen token, so the delete runs without cancellation.
            await _postService.DeleteAsync(postFeedItem.Type, postFeedItem.Id, _viewModel?.AliveToken ?? CancellationToken.None);

            // The loader is invoked twice. The removal reaches the feed's models only if it
            // returns the same list on each call.
            var model = _modelLoader?.Invoke()?.FirstOrDefault(m => m.Id == postFeedItem.Id);
            if (model != null)
            {
                _modelLoader().Remove(model);
            }

            if (_viewModel != null)
            {
                await _viewModel.Items.RemoveAsync(postFeedItem, _viewModel.AliveToken);
                // CheckEmptyList runs after the removal, so the screen can react once the last row
                // is gone.
                _viewModel.CheckEmptyList();
            }

            // The message carries an empty post built from the type and id, so other screens can
            // find the same post and drop it.
            _coreServices.Messenger.Publish(new PostMessage(this, PostMessage.Action.Delete, postFeedItem.Type.CreateEmptyPostFromId(postFeedItem.Id)));
        });

        private Task FollowAuthor(FeedPostItem postFeedItem) => ExecuteProtected(async () =>
        {
            var model = postFeedItem.SourceItem;
            // The follow message shows only when the helper returns true.
            if (await _coreServices.FollowHelper.ToggleFollowAsync(model.IdentityId, model.IdentityType))
            {
                _coreServices.FollowHelper.ShowFollowMessage(true, model.IdentityName);
            }
        });

        private Task OpenUrl(FeedPostItem postFeedItem) => ExecuteProtected(async () =>
        {
            // Rows without a URL do nothing when tapped.
            if (!string.IsNullOrEmpty(postFeedItem.Url))
            {
                await _browserNavigationService.Navigate(postFeedItem.Url);
            }
        });
    }
}
