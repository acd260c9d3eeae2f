/*
 * Lists the communities returned by the community service, twenty at a time, so the user can pick
 * one whose notification settings to edit. LoadDataAsync clears the token, the end flag and the id
 * map, then replaces Items with the first page. RequestMoreDataCommand appends later pages through
 * LoadPageAsync. Both pass each page through Remember, which fills the id map that ItemSelected
 * uses to turn a tapped row back into its Community. The selected Community is then opened
 * together with the global settings from the shared state.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Communities;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Home.Activity.Items;
using RenvaRex.Core.ViewModels.Home.Activity.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Home.Activity
{
    /// <summary>
    /// The groups and pages of the user, page by page; a tap opens that community's notification
    /// settings, carrying the global settings being edited.
    /// </summary>
    public class NotificationSettingCommunitiesViewModel : BaseViewModel
    {
        private const int PageSize = 20;

        private readonly ICommunityService _communityService;
        private readonly INotificationSettingsItemBuilder _itemBuilder;
        private readonly INotificationSettingsState _notificationSettingsState;
        /// <summary>
        /// Every community loaded so far, keyed by Id. A later page with the same Id overwrites the
        /// earlier entry. A tapped row carries only the Id, so this map is what turns it back into
        /// its Community.
        /// </summary>
        private readonly Dictionary<string, Community> _communities = new Dictionary<string, Community>();

        /// <summary>
        /// Token for the next page. When the service returns none, Remember sets _reachedDataEnd
        /// and paging stops.
        /// </summary>
        private string _paginationToken;
        private bool _reachedDataEnd;

        public NotificationSettingCommunitiesViewModel(
            ICoreServices coreServices,
            ICommunityService communityService,
            INotificationSettingsItemBuilder itemBuilder,
            INotificationSettingsState notificationSettingsState,
            IMessageViewModelComponent messageViewModelComponent)
            : base(coreServices)
        {
            _communityService = communityService;
            _itemBuilder = itemBuilder;
            _notificationSettingsState = notificationSettingsState;
            MessageViewModelComponent = messageViewModelComponent;

            ItemSelectedCommand = new FAMvxAsyncCommand<IListItem>(ItemSelected);
            // Later pages run through ExecuteProtected. The first load in LoadDataAsync instead
            // logs its own exceptions and shows them in the message component.
            RequestMoreDataCommand = new FAMvxAsyncCommand(() => ExecuteProtected(LoadPageAsync));

            ViewName = Strings.NotificationSettings;
        }

        public IMessageViewModelComponent MessageViewModelComponent { get; }

        public FAObservableCollection<IListItem> Items { get; } = new FAObservableCollection<IListItem>();

        public IMvxAsyncCommand<IListItem> ItemSelectedCommand { get; }

        public IMvxAsyncCommand RequestMoreDataCommand { get; }

        public MvxNotifyTask LoadTask { get; set; }

        public override async Task Initialize()
        {
            await base.Initialize();

            MessageViewModelComponent.Initialize(this);
            // The first load runs as an MvxNotifyTask so the view can bind to its state.
            // Initialize does not await it; it only announces the new LoadTask.
            LoadTask = MvxNotifyTask.Create(LoadDataAsync);
            await RaisePropertyChanged(() => LoadTask);
        }

        /// <summary>
        /// Starts over from the first page.
        /// </summary>
        protected override async Task LoadDataAsync()
        {
            try
            {
                // Token, end flag and map are cleared first because Items is replaced rather than
                // appended. Otherwise ids and tokens from the previous list would carry into the
                // new one.
                _paginationToken = null;
                _reachedDataEnd = false;
                _communities.Clear();
                MessageViewModelComponent.ShowMessage = false;

                // A null token asks for the first page.
                var (communities, paginationToken) = await _communityService.GetCommunitiesLoggedInUserCanPostTo(true, PageSize, null, AliveToken);
                Remember(communities, paginationToken);
                await Items.SwitchToAsync(_itemBuilder.CreateCommunityEntityItems(communities).ToList<IListItem>(), AliveToken);

                // An empty result shows a no-activity message titled with the screen name instead
                // of a blank list.
                if (Items.Count == 0)
                {
                    MessageViewModelComponent.Show(Strings.NotificationSettings, Strings.NoActivity);
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                MessageViewModelComponent.Show(ex);
            }
        }

        protected override async Task ReloadAsync()
        {
            MessageViewModelComponent.ShowMessage = false;
            LoadTask = MvxNotifyTask.Create(LoadDataAsync);
            await RaisePropertyChanged(() => LoadTask);
        }

        /// <summary>
        /// Appends the next page, until the service hands back no token.
        /// </summary>
        private async Task LoadPageAsync()
        {
            // Once a page came back without a token, further scroll requests return at once
            // without calling the service.
            if (_reachedDataEnd)
            {
                return;
            }

            var (communities, paginationToken) = await _communityService.GetCommunitiesLoggedInUserCanPostTo(true, PageSize, _paginationToken, AliveToken);
            Remember(communities, paginationToken);
            await Items.AddRangeAsync(_itemBuilder.CreateCommunityEntityItems(communities).ToList<IListItem>(), AliveToken);
        }

        private void Remember(IList<Community> communities, string paginationToken)
        {
            // A null page counts as empty, but its token is still recorded.
            foreach (var community in communities ?? new List<Community>())
            {
                _communities[community.Id] = community;
            }

            _paginationToken = paginationToken;
            // Example: 20 communities with token "next" leave paging open, and the following
            // request passes "next". A page with a null or empty token ends paging.
            _reachedDataEnd = string.IsNullOrEmpty(paginationToken);
        }

        private Task ItemSelected(IListItem item)
            => ExecuteProtected(async () =>
            {
                // Rows of another type, or whose Id is not in the map, are ignored. The details
                // screen gets the Community and the notification settings currently held by the
                // shared state.
                if (item is NotificationSettingsCommunityListItem communityItem && _communities.TryGetValue(communityItem.Id, out var community))
                {
                    var parameters = new NotificationSettingCommunityDetailsViewModel.Parameters(community, _notificationSettingsState.NotificationSettings);
                    await NavigationService.Navigate<NotificationSettingCommunityDetailsViewModel, NotificationSettingCommunityDetailsViewModel.Parameters>(parameters);
                }
            });
    }
}
