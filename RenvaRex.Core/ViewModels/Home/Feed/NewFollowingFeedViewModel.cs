/*
 * Shows the following feed and puts the user's newly created posts at its top while they upload.
 * When the view appears, queued post-creation messages become feed items held in
 * _uploadingFeedItemList. Whichever step runs first empties that list after inserting them:
 * GetFeed during the base appearance logic, or the merge step after it. Each upload is therefore
 * added once. Unfollowing a user removes that user's non-community posts from the shown items
 * behind a brief overlay.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Messages;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities.Announcements;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.Messages;
using RenvaRex.Core.Utilities.Messages.Post;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;

namespace RenvaRex.Core.ViewModels.Home.Feed
{
    public class NewFollowingFeedViewModel
        : NewBaseHomeFeedViewModel
    {
        private readonly IMvxMessageQueue _messageQueue;
        private readonly IInAppMessageManager _inAppMessageManager;
        /// <summary>
        /// Feed items for locally created posts not yet merged into the feed. The list is filled
        /// from the message queue and emptied by GetFeed or InternalViewAppearedAsync once they
        /// have merged it.
        /// </summary>
        private List<FeedItem> _uploadingFeedItemList = new List<FeedItem>();

        public NewFollowingFeedViewModel(ICoreFeedServices coreFeedServices,
            IMvxMessageQueue messageQueue, IInAppMessageManager inAppMessageManager) : base(coreFeedServices)
        {
            _feedViewModelComponent.Source = NavigationSources.FEED_FOLLOWING;
            _messageQueue = messageQueue;
            _inAppMessageManager = inAppMessageManager;

            // Empty-state content shown when the feed has no items; its action opens the
            // find-anglers screen.
            _emptyMessageTitle = Strings.NoActivity;
            _emptyMessageBody = Strings.FeedEmptyFollowSomethingMessage;
            _emptyMessageActionText = Strings.FindAnglers;
            _emptyMessageImage = "icon_globe_gray";
            _emptyMessageAction = GoToFindAnglers;

            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Feed - Following";
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Errors from the base teardown are logged and swallowed so destroying the view does
            // not throw.
            try
            {
                base.ViewDestroy(viewFinishing);
            }
            catch (System.Exception ex)
            {
                Log.Exception(ex);
            }
        }

        private async Task GoToFindAnglers()
        {
            await ExecuteProtected(async () => { return await NavigationService.Navigate<FindAnglersViewModel>(); });
        }

        protected override async Task InternalViewAppearedAsync()
        {
            // Drains the whole queue before the base logic runs; messages that are not post
            // creations are dequeued and dropped.
            while (_messageQueue.Queue.Any())
            {
                if (_messageQueue.Queue.Dequeue() is PostMessage message && message.PostAction == PostMessage.Action.Create)
                {
                    var feedItem = message.Post.GetFeedItem();
                    feedItem.LocalPostDetail = message.Post;
                    _uploadingFeedItemList.Add(feedItem);
                    // Reported once per created post. Failures are logged inside the call, so they
                    // cannot stop the queue from draining.
                    await ReportLogCatchActionPerformed();
                }
            }

            await base.InternalViewAppearedAsync();

            // Items still here were not merged by GetFeed during the base call. Each is inserted
            // at index 0 in turn, so uploads [A, B] leave the list starting B, A; items already
            // present are skipped.
            if (_uploadingFeedItemList.Any())
            {
                foreach (var feedItem in _uploadingFeedItemList)
                    if (!_modelList.Contains(feedItem))
                        _modelList.Insert(0, feedItem);
                await UpdateItemList(
                    FeedDirection.Newer,
                    _uploadingFeedItemList,
                    FeedCancellationToken);
                // Scrolls the list to the top so the new posts are visible, then clears the
                // pending list so they are not merged again.
                MoveToTopInteraction.Raise();
                _uploadingFeedItemList.Clear();
            }
        }

        private async Task ReportLogCatchActionPerformed()
        {
            try
            {
                await _inAppMessageManager.ActionPerformed("CREATE_CATCH");
            }
            catch (System.Exception ex)
            {
                Log.Exception(ex);
            }
        }

        protected override async Task<(IList<FeedItem> feedItems, Pagination pagination)> GetFeed(string token, FeedDirection direction, System.Threading.CancellationToken cancellationToken)
        {
            var result = await _feedService.GetFollowingFeed(15, token, direction, cancellationToken);
            // Merges pending uploads into the fetched page the same way. If the page's list is
            // null, the uploads stay pending for the merge after appearance.
            if (_uploadingFeedItemList.Any())
            {
                var feedItemsList = result.Item1;
                if (feedItemsList != null)
                {
                    foreach (var feedItem in _uploadingFeedItemList)
                        if (!feedItemsList.Contains(feedItem))
                            feedItemsList.Insert(0, feedItem);
                    _uploadingFeedItemList.Clear();
                }
            }
            return result;
        }

        protected override async Task OnEntityFollowChanged(EntityFollowChangeMessage obj)
        {
            await base.OnEntityFollowChanged(obj);
            // Nothing happens if the view's lifetime token is cancelled or the message is missing;
            // a new follow needs no change here.
            if (AliveToken.IsCancellationRequested || obj == null)
                return;

            if (!obj.IsFollowing)
            {
                Messenger.Publish(new FullScreenChangeMessage(this, false, true));
                OverlayVisible = true;
                // Picks only posts by the unfollowed user that have no community; community posts
                // stay even when that user wrote them.
                var postIds = _modelList
                    .Where(m => m.UserId == obj.Id && m.Community == null)
                    .Select(m => m.Id);
                var itemsToRemove = Items.Where(i => (i is FeedPostItem postItem && postIds.Contains(postItem.Id))).ToList();
                await Items.RemoveItemsAsync(itemsToRemove, AliveToken);
                // Keeps the overlay up for one second after the removal before hiding it.
                await Task.Delay(1000);
                OverlayVisible = false;
            }
        }

        protected override Utilities.FeedsType GetFeedType()
        {
            return Utilities.FeedsType.Following;
        }
    }
}
