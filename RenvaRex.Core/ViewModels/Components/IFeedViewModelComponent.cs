/*
 * Declares what a feed screen's view model hands off for interactions with feed items: sharing,
 * options, likes, comments, profiles, advertisements and recommendations. Initialize links the
 * component to its IFeed owner and a delegate that supplies the feed's items. Most actions return
 * Task, so callers can await them.
 */
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Components
{
    public interface IFeedViewModelComponent
    {
        IFeedListItemBuilder FeedListItemBuilder { get; }

        string Source { get; set; }

        /// <summary>
        /// modelLoader is a delegate rather than a list, so the caller hands over a way to obtain
        /// the items instead of a fixed collection.
        /// </summary>
        void Initialize(IFeed viewModel, Func<IList<FeedItem>> modelLoader);
        Task SharePost(FeedPostItem postFeedItem);
        /// <summary>
        /// The allow flags say which option kinds to offer. isCommunityPostWithAdminPrivileges is
        /// nullable and defaults to null when callers omit it.
        /// </summary>
        void ShowOptions(FeedPostItem postFeedItem, bool allowRemove, bool allowFollow, bool allowStaffPick, bool allowPinning, bool? isCommunityPostWithAdminPrivileges = null);
        Task ShowPostDetailsWithPhoto(FeedPostItem postFeedItem, int imageIndex);
        Task ShowIdentityProfile(FeedPostItem postFeedItem);
        Task ShowAllComments(FeedPostItem postFeedItem);
        Task ShowShares(FeedPostItem postFeedItem);
        Task ShowLikes(FeedPostItem postFeedItem);
        /// <summary>
        /// Takes a CancellationToken, as RecommendationRemove does, so the caller can cancel the
        /// pending operation.
        /// </summary>
        Task ToggleLike(FeedPostItem entity, CancellationToken cancellationToken);
        Task EntitySelectedOnText(FAEntity entity);
        Task AdvertisementItemSelected(FeedPostItem postFeedItem);
        Task CustomAdItemSelected(FeedPostItem postFeedItem);
        Task RecommendationAction(FeedRecommendationItem feedRecommendationItem);
        Task RecommendationSelected(FeedRecommendationItem feedRecommendationItem);
        Task RecommendationRemove(FeedRecommendationItem feedRecommendationItem, CancellationToken cancellationToken);
        Task DisplayItemDebugInfo(FeedPostItem postFeedItem);
        void ViewDestroy();
    }
}
