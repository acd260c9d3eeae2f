/*
 * Lists activities from the activities data loader page by page on top of FAListViewModel. It
 * keeps a map from each built row to the activity behind it, so row callbacks can find their data.
 * Loading the first page clears the token and the map and shows a single placeholder. Each page
 * then appends its rows, plus a trailing placeholder while more pages exist, or a no-activity
 * message when the first page is empty. Taps are resolved through GetPost, GetCommunity and
 * GetIdentity into an FAEntity that the details navigation service opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Activity;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.Home.Activity.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Home.Activity
{
    /// <summary>
    /// The "You" tab of the activity screen: the signed-in user's activities, paged. Tapping an
    /// entry opens its post, or else the angler, group or page it is about.
    /// </summary>
    public class MyActivitiesTabViewModel : FAListViewModel
    {
        private readonly IActivitiesDataLoader _activitiesDataLoader;
        private readonly IListItemBuilder _listItemBuilder;
        private readonly IDetailsNavigationService _detailsNavigationService;

        /// <summary>
        /// The activity each row was built from.
        /// </summary>
        private readonly Dictionary<FAListDataItem, ActivitySummaryModel> _activities = new Dictionary<FAListDataItem, ActivitySummaryModel>();

        /// <summary>
        /// Set before each request and cleared only once a result arrives, so it stays true when a
        /// load was cancelled, returned no list or threw.
        /// </summary>
        private bool _lastLoadCancelled;

        public MyActivitiesTabViewModel(
            ICoreServices coreServices,
            IMvxHelper mvxHelper,
            IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent,
            IActivitiesDataLoader activitiesDataLoader,
            IListItemBuilder listItemBuilder,
            IDetailsNavigationService detailsNavigationService)
            : base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
        {
            _activitiesDataLoader = activitiesDataLoader;
            _listItemBuilder = listItemBuilder;
            _detailsNavigationService = detailsNavigationService;

            FollowCommand = new FAMvxAsyncCommand<FAListDataItem>(FollowAsync);
            ReloadIfPreviouslyCancelledCommand = new FAMvxAsyncCommand(ReloadIfPreviouslyCancelledAsync);
        }

        public IMvxCommand<FAListDataItem> FollowCommand { get; }

        /// <summary>
        /// Reloads only when the last load was cancelled before it finished.
        /// </summary>
        public IMvxAsyncCommand ReloadIfPreviouslyCancelledCommand { get; }

        public override async Task Initialize()
        {
            await base.Initialize();
            // The first page is loaded inside ExecuteProtected with the base class's cancellation
            // token.
            await ExecuteProtected(() => LoadFirstPageAsync(_cancellationTokenSource.Token));
        }

        protected override Task RefreshAsync() => ExecuteProtected(() => LoadFirstPageAsync(_cancellationTokenSource.Token));

        /// <summary>
        /// Later pages continue from the stored _paginationToken.
        /// </summary>
        protected override Task RequestMoreData(CancellationToken cancellationToken) => LoadPageAsync(cancellationToken);

        /// <summary>
        /// Used to retry after an interrupted load; when the last load finished, nothing is
        /// reloaded.
        /// </summary>
        private Task ReloadIfPreviouslyCancelledAsync()
            => _lastLoadCancelled ? ExecuteProtected(() => LoadFirstPageAsync(_cancellationTokenSource.Token)) : Task.CompletedTask;

        private async Task LoadFirstPageAsync(CancellationToken cancellationToken)
        {
            // Clearing the token makes the next LoadPageAsync treat its load as the first page.
            _paginationToken = null;
            _activities.Clear();
            await Items.SwitchToAsync(new List<IFAItem> { new FAListPlaceholderItem() }, cancellationToken);
            await LoadPageAsync(cancellationToken);
        }

        private async Task LoadPageAsync(CancellationToken cancellationToken)
        {
            // A null or empty token means this is the first page, which decides whether an empty
            // result shows the no-activity message.
            var isFirstPage = string.IsNullOrEmpty(_paginationToken);
            _lastLoadCancelled = true;

            var (activities, nextToken, _) = await _activitiesDataLoader.GetActivitites(_paginationToken, cancellationToken);
            // A cancelled or null result leaves the token, the rows and _lastLoadCancelled as they
            // were, so the reload command can retry.
            if (cancellationToken.IsCancellationRequested || activities == null)
                return;

            _lastLoadCancelled = false;
            _paginationToken = nextToken;
            // An empty next token marks the end, so no trailing placeholder is added after this
            // page.
            ReachedDataEnd = string.IsNullOrEmpty(nextToken);

            var items = new List<IFAItem>();
            foreach (var activity in activities)
            {
                var item = _listItemBuilder.BuildDataItem(activity, FollowCommand, ShowPostDetailAsync, ShowIdentityProfileAsync, ShowDetailsAsync);
                // Callbacks for follow and for taps find the activity behind a row by looking it
                // up here.
                _activities[item] = activity;
                items.Add(item);
            }

            // For example, a first page with zero activities shows only the message, while a later
            // empty page with a next token adds only a placeholder.
            if (isFirstPage && items.Count == 0)
            {
                items.Add(new FAListMessageItem { Title = Strings.NoActivity });
            }
            else if (!ReachedDataEnd)
            {
                items.Add(new FAListPlaceholderItem());
            }

            await Items.AddRangeAsync(items, cancellationToken, i => i is FAListPlaceholderItem);
        }

        private Task FollowAsync(FAListDataItem item)
        {
            return ExecuteProtected(async () =>
            {
                // Only angler activities can be followed; rows not in the map and other activity
                // kinds are ignored.
                if (item == null || !_activities.TryGetValue(item, out var activity) || activity is not AnglerActivity angler)
                    return;

                // The local IsFollowing flag flips only when the helper reports success; a missing
                // identity type is treated as User.
                if (await FollowHelper.ToggleFollowAsync(item, angler.ActivityIdentityType ?? EntityType.User, angler.IsFollowing, angler.ActivityIdentityId))
                    angler.IsFollowing = !angler.IsFollowing;
            });
        }

        /// <summary>
        /// Opens the post the activity is about; activities without a post open their details.
        /// </summary>
        private Task ShowPostDetailAsync(FAListDataItem item)
        {
            var activity = Find(item);
            var post = GetPost(activity);
            // An activity without a post falls back to ShowDetailsAsync, which tries its community
            // and then the person who acted.
            return post != null ? ShowAsync(post) : ShowDetailsAsync(item);
        }

        private Task ShowIdentityProfileAsync(FAListDataItem item)
        {
            var identity = GetIdentity(Find(item));
            return identity != null ? ShowAsync(identity) : Task.CompletedTask;
        }

        /// <summary>
        /// The post when there is one, otherwise the community, otherwise the angler who acted.
        /// </summary>
        private Task ShowDetailsAsync(FAListDataItem item)
        {
            var activity = Find(item);
            // For example, a group activity with no PostId but a CommunityId opens the group, and
            // with neither it opens the person who acted, if there is one.
            var entity = GetPost(activity) ?? GetCommunity(activity) ?? GetIdentity(activity);
            return entity != null ? ShowAsync(entity) : Task.CompletedTask;
        }

        private Task ShowAsync(FAEntity entity)
            => ExecuteProtected(() => _detailsNavigationService.ShowDetailsAsync(entity));

        private ActivitySummaryModel Find(FAListDataItem item)
            => item != null && _activities.TryGetValue(item, out var activity) ? activity : null;

        /// <summary>
        /// A post is returned only when both its id and its type are present; any other activity
        /// kind gives null.
        /// </summary>
        private static FAEntity GetPost(ActivitySummaryModel activity) => activity switch
        {
            PostActivity { PostId: not null, PostType: not null } p => new FAEntity { Id = p.PostId, Type = p.PostType.Value },
            CommentActivity { PostId: not null, PostType: not null } c => new FAEntity { Id = c.PostId, Type = c.PostType.Value },
            GroupActivity { PostId: not null, PostType: not null } g => new FAEntity { Id = g.PostId, Type = g.PostType.Value },
            FAPageActivity { PostId: not null, PostType: not null } f => new FAEntity { Id = f.PostId, Type = f.PostType.Value },
            _ => null,
        };

        /// <summary>
        /// A missing community type defaults to Group for group activities and to Page for page
        /// activities.
        /// </summary>
        private static FAEntity GetCommunity(ActivitySummaryModel activity) => activity switch
        {
            GroupActivity { CommunityId: not null } g => new FAEntity { Id = g.CommunityId, Type = g.CommunityType ?? EntityType.Group },
            FAPageActivity { CommunityId: not null } f => new FAEntity { Id = f.CommunityId, Type = f.CommunityType ?? EntityType.Page },
            _ => null,
        };

        /// <summary>
        /// Any activity that implements IActivityUser and has an identity id qualifies; a missing
        /// type defaults to User.
        /// </summary>
        private static FAEntity GetIdentity(ActivitySummaryModel activity)
            => activity is IActivityUser { ActivityIdentityId: not null } user
                ? new FAEntity { Id = user.ActivityIdentityId, Description = user.ActivityIdentityName, Type = user.ActivityIdentityType ?? EntityType.User, AccountLevel = user.ActivityIdentityAccountLevel }
                : null;
    }
}
