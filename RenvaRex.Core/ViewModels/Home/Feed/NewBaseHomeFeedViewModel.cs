using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Messages;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities.Sharing;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Home.Feed.Components;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Home.Feed
{
    /// <summary>
    /// Base of the home feeds. It loads pages of feed items through GetFeed, keeps the raw models in
    /// _modelList and their list items in Items, pages on request, reloads when ShouldReload says so
    /// on appearing, and shows the empty message the subclass sets up when nothing is left. External
    /// ad entries of a page stay placeholders in the list and get connected to the ads coordinator,
    /// which fills them when an ad arrives.
    /// </summary>
    public abstract class NewBaseHomeFeedViewModel : BaseViewModel, IFeed
    {
        /// <summary>
        /// A feed left alone this long is reloaded when it appears again.
        /// </summary>
        private static readonly TimeSpan ReloadAfter = TimeSpan.FromMinutes(15);

        private const string AD_UNIT = "/YOUR_AD_NETWORK_CODE/RenvaRex_Feed";

        protected readonly IFeedService _feedService;
        protected readonly IFeedViewModelComponent _feedViewModelComponent;
        protected readonly IFeedListItemBuilder _feedListItemBuilder;
        protected readonly IFeedHelper _feedHelper;
        protected readonly IFeedReviewPromptViewModelComponent _feedReviewPromptViewModelComponent;
        protected readonly IFeedPostEditPromptViewModelComponent _feedPostEditPromptViewModelComponent;
        protected readonly IFeedAdsViewModelComponent _feedAdsViewModelComponent;
        protected readonly ISharingMenu _sharingMenu;
        protected readonly IShareMessageFactory _shareMessageFactory;

        /// <summary>
        /// The raw models of every loaded page, newest first.
        /// </summary>
        protected readonly List<FeedItem> _modelList = new List<FeedItem>();

        protected string _emptyMessageTitle;
        protected string _emptyMessageBody;
        protected string _emptyMessageActionText;
        protected string _emptyMessageImage;
        protected Func<Task> _emptyMessageAction;

        private CancellationTokenSource _feedCancellationTokenSource;
        private CancellationTokenSource _visibleCancellationTokenSource;
        private MvxSubscriptionToken _followChangedToken;
        private string _paginationToken;
        private int _pageNumber;
        private DateTime? _lastLoadTime;
        private bool _reachedDataEnd;
        private bool _overlayVisible;

        protected NewBaseHomeFeedViewModel(ICoreFeedServices coreFeedServices)
            : base(coreFeedServices.CoreServices)
        {
            _feedService = coreFeedServices.FeedService;
            _feedViewModelComponent = coreFeedServices.FeedViewModelComponent;
            _feedListItemBuilder = coreFeedServices.FeedListItemBuilder;
            _feedHelper = coreFeedServices.FeedHelper;
            _feedReviewPromptViewModelComponent = coreFeedServices.FeedReviewPromptViewModelComponent;
            _feedPostEditPromptViewModelComponent = coreFeedServices.FeedPostEditPromptViewModelComponent;
            _feedAdsViewModelComponent = coreFeedServices.FeedAdsViewModelComponent;
            _sharingMenu = coreFeedServices.SharingMenu;
            _shareMessageFactory = coreFeedServices.ShareMessageFactory;
            MessageViewModelComponent = coreFeedServices.MessageViewModelComponent;

            RequestMoreDataCommand = new FAMvxAsyncCommand(() => ExecuteProtected(RequestMoreDataAsync));
            EmptyMessageActionCommand = new FAMvxAsyncCommand(() => _emptyMessageAction?.Invoke() ?? Task.CompletedTask);
        }

        public FAObservableCollection<IFAItem> Items { get; } = new FAObservableCollection<IFAItem>();

        public IMessageViewModelComponent MessageViewModelComponent { get; }

        public IFeedViewModelComponent FeedViewModelComponent => _feedViewModelComponent;

        public IFeedAdsViewModelComponent FeedAdsViewModelComponent => _feedAdsViewModelComponent;

        /// <summary>
        /// The ad units the feed's ad slots are filled from.
        /// </summary>
        protected virtual IReadOnlyList<string> AdUnits => new[] { AD_UNIT };

        /// <summary>
        /// Asks the view to scroll back to the first item.
        /// </summary>
        public MvxInteraction MoveToTopInteraction { get; } = new MvxInteraction();

        public IMvxAsyncCommand RequestMoreDataCommand { get; }

        /// <summary>
        /// Runs the empty message's action set by the subclass.
        /// </summary>
        public IMvxAsyncCommand EmptyMessageActionCommand { get; }

        public bool ReachedDataEnd
        {
            get => _reachedDataEnd;
            private set => SetProperty(ref _reachedDataEnd, value);
        }

        /// <summary>
        /// Covers the list while items are being removed.
        /// </summary>
        public bool OverlayVisible
        {
            get => _overlayVisible;
            set => SetProperty(ref _overlayVisible, value);
        }

        /// <summary>
        /// Bounds the current load; a new first-page load cancels the previous one.
        /// </summary>
        protected CancellationToken FeedCancellationToken => _feedCancellationTokenSource?.Token ?? AliveToken;

        public override async Task Initialize()
        {
            await base.Initialize();

            MessageViewModelComponent?.Initialize(this);
            _feedViewModelComponent.Initialize(this, () => _modelList);
            _feedReviewPromptViewModelComponent?.Initialize(this, () => _modelList);
            _feedPostEditPromptViewModelComponent?.Initialize(this);
            _feedAdsViewModelComponent?.Initialize(AdUnits, Items, AliveToken);
            _followChangedToken = Messenger.SubscribeOnMainThread<EntityFollowChangeMessage>(OnEntityFollowChanged);

            await ExecuteProtected(() => LoadDataAsync(FeedDirection.Previous, true));
        }

        /// <summary>
        /// One page of the feed. A null token asks for the first page.
        /// </summary>
        protected abstract Task<(IList<FeedItem> feedItems, Pagination pagination)> GetFeed(string token, FeedDirection direction, CancellationToken cancellationToken);

        protected abstract Utilities.FeedsType GetFeedType();

        public override Task ViewBecameVisibleAsync(LaunchTypes launchType) => InternalViewAppearedAsync();

        /// <summary>
        /// While the feed shows, its ads stay; when it is hidden, the ads of slots not on screen are
        /// given up.
        /// </summary>
        public override void ViewAppeared()
        {
            _visibleCancellationTokenSource?.Cancel();
            _visibleCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
            _feedAdsViewModelComponent?.SetVisibilityToken(_visibleCancellationTokenSource.Token);

            base.ViewAppeared();
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            _visibleCancellationTokenSource?.Cancel();
        }

        /// <summary>
        /// Runs each time the feed appears; reloads the first page when ShouldReload says so.
        /// </summary>
        protected virtual async Task InternalViewAppearedAsync()
        {
            if (ShouldReload())
                await LoadDataAsync(FeedDirection.Previous, true);
        }

        /// <summary>
        /// True when nothing was loaded yet or the last load is older than the reload interval.
        /// </summary>
        protected virtual bool ShouldReload()
            => _lastLoadTime == null || DateTime.UtcNow - _lastLoadTime.Value > ReloadAfter;

        protected override async Task RefreshAsync()
        {
            await LoadDataAsync(FeedDirection.Previous, true);
            _feedAdsViewModelComponent?.RefreshExternalAds();
        }

        /// <summary>
        /// Loads a page. With reset the feed starts over from the first page and replaces what is
        /// shown; otherwise the next older page is appended.
        /// </summary>
        protected async Task LoadDataAsync(FeedDirection direction, bool reset)
        {
            if (reset)
            {
                _feedCancellationTokenSource?.Cancel();
                _feedCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
                _paginationToken = null;
                _pageNumber = 0;
            }

            var cancellationToken = FeedCancellationToken;
            MessageViewModelComponent.ShowMessage = false;

            var (feedItems, pagination) = await GetFeed(reset ? null : _paginationToken, direction, cancellationToken);
            if (cancellationToken.IsCancellationRequested)
                return;

            var modelPage = feedItems ?? new List<FeedItem>();
            var page = _feedHelper.FilterUnknownItems(modelPage);

            _paginationToken = pagination?.Token;
            ReachedDataEnd = string.IsNullOrEmpty(_paginationToken) || pagination?.HasMoreOlderResults == false;
            _lastLoadTime = DateTime.UtcNow;
            _pageNumber++;

            var items = BuildItems(page);
            _feedPostEditPromptViewModelComponent?.SetupPositionAndPage(items, _pageNumber);
            _feedAdsViewModelComponent?.SetupExternalAds(items, modelPage, _pageNumber, cancellationToken);

            if (reset)
            {
                _modelList.Clear();
                _modelList.AddRange(page);
                await Items.SwitchToAsync(items, cancellationToken);
            }
            else
            {
                _modelList.AddRange(page);
                await Items.AddRangeAsync(items, cancellationToken);
            }

            CheckEmptyList();
        }

        /// <summary>
        /// Shows the given models: newer ones go on top, older ones at the end.
        /// </summary>
        protected async Task UpdateItemList(FeedDirection direction, IList<FeedItem> feedItems, CancellationToken cancellationToken)
        {
            var items = BuildItems(feedItems);
            if (direction == FeedDirection.Newer)
                await Items.InsertTopAsync(items, cancellationToken);
            else
                await Items.AddRangeAsync(items, cancellationToken);

            CheckEmptyList();
        }

        /// <summary>
        /// Called when the user follows or unfollows an entity. Does nothing by default.
        /// </summary>
        protected virtual Task OnEntityFollowChanged(EntityFollowChangeMessage obj) => Task.CompletedTask;

        public void CheckEmptyList()
        {
            if (Items.Count > 0)
            {
                MessageViewModelComponent.ShowMessage = false;
                return;
            }

            MessageViewModelComponent.Show(new ActionMessageModel
            {
                Title = _emptyMessageTitle,
                Text = _emptyMessageBody,
                ImageName = _emptyMessageImage,
                MainActionText = _emptyMessageActionText,
            });
        }

        public void MoveFeedToTop() => MoveToTopInteraction.Raise();

        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing)
            {
                _followChangedToken?.Dispose();
                _followChangedToken = null;
                _feedCancellationTokenSource?.Cancel();
                _visibleCancellationTokenSource?.Cancel();
                _feedViewModelComponent.ViewDestroy();
                _feedReviewPromptViewModelComponent?.ViewDestroy();
            }

            base.ViewDestroy(viewFinishing);
        }

        private async Task RequestMoreDataAsync()
        {
            if (ReachedDataEnd)
                return;

            await LoadDataAsync(FeedDirection.Previous, false);
        }

        private List<IFAItem> BuildItems(IEnumerable<FeedItem> feedItems)
            => feedItems
                .Select(f => _feedListItemBuilder.CreateFeedItem(f))
                .Where(i => i != null)
                .ToList<IFAItem>();
    }
}
