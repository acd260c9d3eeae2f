/*
 * Hosts the Find Anglers screen: a set of tab pages plus a search box whose results and paging
 * come from a search component. Prepare stores the mode, search term, landing tab and marketing
 * flag before Initialize builds the pages. Standard mode gets Suggested and Contacts tabs; other
 * modes get Following and Contacts, both given the same group or page context and AliveToken.
 * SearchAsync cancels the previous search and hands the new term to the component's delayed
 * search, while an empty term shows recently used anglers instead. The marketing flag is written
 * to the saved state bundle and read back on restore.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.ViewModels.Anglers.Components;
using RenvaRex.Core.ViewModels.Anglers.Utils;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.FAPages;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.Utilities.Sharing;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Text;
using System;
using Microsoft.Maui.ApplicationModel;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.Utilities.Tabs;
using RenvaRex.Core.ViewModels.Favorites;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Resources;
using RenvaRex.Core.ViewModels.Groups;

namespace RenvaRex.Core.ViewModels.Anglers
{
    public class FindAnglersViewModel
        : AnglerListViewModel,
        IMvxViewModel<FindAnglersViewModel.Parameters>,
        IFindAnglersViewModel
    {
        /// <summary>
        /// Initialized with this view model in the constructor; it runs delayed searches, loads
        /// more results and holds the device contacts found by the search.
        /// </summary>
        private readonly IFindAnglersSearchViewModelComponent _findAnglersSearchViewModelComponent;
        private readonly IMvxViewsContainer _viewsContainer;
        private readonly IMvxViewModelLoader _modelLoader;
        private readonly IRecentlyUsedManager _recentlyUsedManager;
        private readonly IListItemBuilder _listItemBuilder;
        /// <summary>
        /// Written directly in Prepare without a change notification; Initialize raises PageIndex
        /// after Pages exist so the view can select the landing tab.
        /// </summary>
        private int _pageIndex;
        private bool _hideFavorites;
        private bool _marketingInviteOriginAlreadySet;

        public string SearchTerm { get; set; }
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public int PageIndex
        {
            get => _pageIndex;

            private set => SetProperty(ref _pageIndex, value);
        }

        /// <summary>
        /// Registers BundleKey so the base save and restore steps include this view model's entry
        /// and pass it back to OnSerializedDataRestored.
        /// </summary>
        protected override IList<string> BundleKeys { get; set; } = new List<string>
        {
            BundleKey
        };

        public bool HideFavorites
        {
            get => _hideFavorites;
            set => SetProperty(ref _hideFavorites, value);
        }

        public bool ShowDone { get; private set; }

        /// <summary>
        /// The invite action is offered only in Standard mode.
        /// </summary>
        public bool ShowInvite => Mode == FindAnglersMode.Standard;

        public IMvxCommand<string> SearchCommand { get; private set; }
        public IMvxAsyncCommand RequestMoreDataCommand { get; private set; }
        public IMvxAsyncCommand DoneCommand { get; private set; }
        public IMvxAsyncCommand ShowFavoritesCommand { get; }

        public IReadOnlyList<Page> _pages;
        public IReadOnlyList<Page> Pages 
        { 
            get => _pages; 
            set => SetProperty(ref _pages, value); 
        }

        private const string BundleKey = "FindAnglersViewModelBundleKey";

        public FindAnglersViewModel(
            ICoreServices coreServices,
            IFindAnglersSearchViewModelComponent findAnglersSearchViewModelComponent,
            ISharingMenu sharingMenu,
            IAnglersService anglersService,
            IFAPagesService fAPagesService,
            IShareMessageFactory shareMessageFactory,
            IPopupInviteFriends popupInviteFriends,
            IMvxViewsContainer viewsContainer,
            IMvxViewModelLoader modelLoader,
            IRetryableService retryable,
            IRecentlyUsedManager recentlyUsedManager,
            IListItemBuilder listItemBuilder)
            : base(
                coreServices,
                anglersService,
                fAPagesService,
                sharingMenu,
                shareMessageFactory,
                popupInviteFriends,
                retryable)
        {
            _findAnglersSearchViewModelComponent = findAnglersSearchViewModelComponent;
            _findAnglersSearchViewModelComponent.Initialize(this);

            _viewsContainer = viewsContainer;
            _modelLoader = modelLoader;
            _recentlyUsedManager = recentlyUsedManager;
            _listItemBuilder = listItemBuilder;

            SearchCommand = new FAMvxAsyncCommand<string>(SearchAsync, trackExecution: true);
            DoneCommand = new FAMvxAsyncCommand(Done);
            ShowFavoritesCommand = new FAMvxAsyncCommand(ShowFavoritesAsync, trackExecution: true);
            RequestMoreDataCommand = new FAMvxAsyncCommand(RequestMoreData);

            // Starting false lets the first RequestMoreData call reach the search component.
            ReachedDataEnd = false;
        }

        public void Prepare(Parameters parameters)
        {
            SetMode(parameters);
            SearchTerm = parameters.SearchTerm;
            // The Done action is shown only for a newly created group in InviteToGroup mode.
            ShowDone = parameters.IsGroupNew && Mode == FindAnglersMode.InviteToGroup;
            // TabTypes values are used as page indexes: Contacts is 1, which is the second page in
            // both modes, so LandingTab Contacts opens the Contacts tab.
            _pageIndex = (int)parameters.LandingTab;
            _marketingInviteOriginAlreadySet = parameters.MarketingInviteOriginAlreadySet;
        }

        public override async Task Initialize()
        {
            try
            {
                // ViewName depends on the mode and is set before base initialization runs.
                ViewName = Mode == FindAnglersMode.Standard ? Strings.FindAnglers_Title : Strings.FindAnglers_TitleInvite;

                await base.Initialize();

                // Invite tracking starts here unless the caller says another screen already
                // started it.
                if (!_marketingInviteOriginAlreadySet)
                {
                    MarketingTracker.StartTrackingInvite("Find Anglers");
                }

                var viewModels = new MvxObservableCollection<Page>();
                if (Mode == FindAnglersMode.Standard)
                {
                    viewModels.Add(new Page<SuggestedAnglersViewModel>(Strings.FindAnglers_SuggestedTitle, null, AliveToken));
                }
                else
                {
                    var followingParameters = new FollowingAnglersViewModel.Parameters
                    {
                        Group = Group,
                        FAPage = FAPage,
                        NoAnglersPlaceholder = Group == null ? null : RenvaRex.Core.Resources.Strings.UhOhItLooksLikeYouAlreadyInvitedAllYourFollowings
                    };
                    viewModels.Add(new Page<FollowingAnglersViewModel, FollowingAnglersViewModel.Parameters>(Strings.FindAnglers_FollowingTitle, null, AliveToken, followingParameters));
                }

                var contactsParameters = new ContactsAnglersViewModel.Parameters
                {
                    Group = Group,
                    FAPage = FAPage
                };

                viewModels.Add(new Page<ContactsAnglersViewModel, ContactsAnglersViewModel.Parameters>(Strings.FindAnglers_ContactsTitle, null, AliveToken, contactsParameters));

                Pages = viewModels;

                // Raised after Pages is assigned so the stored index refers to tabs that exist.
                RaisePropertyChanged(() => PageIndex);
            }
            catch (Exception exception)
            {
                Log.Exception(exception);
                await ShowInlineError(exception);
            }
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // When the view is finishing and the completion source is still pending, it is
            // cancelled so a caller awaiting it is not left waiting.
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
            {
                CloseCompletionSource?.TrySetCanceled();
            }
            base.ViewDestroy(viewFinishing);
        }
        private async Task Done()
        {
            // The navigation group is closed first; if there is a group id, its details screen is
            // opened afterwards.
            await NavigationService.ChangePresentation(new CloseNavigationGroupPresentationHint());

            if (!string.IsNullOrEmpty(GroupId))
            {
                await NavigationService.Navigate<GroupDetailsViewModel, GroupDetailsViewModel.Parameters>(new GroupDetailsViewModel.Parameters { Group = Group });
            }
        }

        /// <summary>
        /// Search results, not a tab's list, supply the device contacts for the base class here.
        /// </summary>
        protected override IEnumerable<DeviceContact> GetDeviceContactList() => _findAnglersSearchViewModelComponent.DeviceContactsResult;

        private async Task ShowFavoritesAsync()
        {
            // Opens favorites for user entities in NoPick mode.
            var favoritesParameter = new FavoritesListViewModel.Parameters(EntityType.User, ListMode.NoPick, false, false);
            await CoreServices.NavigationService.Navigate<FavoritesListViewModel, FavoritesListViewModel.Parameters>(favoritesParameter);
        }

        public override async Task SearchAsync(string searchTerm)
        {
            try
            {
                // Trimming makes "  bob " and "bob" the same term, and a whitespace-only term
                // becomes empty.
                searchTerm = searchTerm.Trim();
                HideFavorites = !string.IsNullOrWhiteSpace(searchTerm);
                bool clear = string.IsNullOrEmpty(searchTerm);
                // An empty term is stored, cancels any pending search and shows the recently used
                // list instead of results.
                if (clear)
                {
                    SearchTerm = searchTerm;
                    _cancellationTokenSource.Cancel();
                    await BuildRecentlyUsedAsync();
                    return;
                }

                // Repeating the current term starts no new search.
                if (SearchTerm == searchTerm)
                {
                    return;
                }

                // The new linked source is stored before the old one is cancelled, so the old
                // term's delayed search stops while the new search and later RequestMoreData calls
                // use the new token.
                CancellationTokenSource oldCancellationSource = _cancellationTokenSource;
                var cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
                _cancellationTokenSource = cancellationTokenSource;
                var args = new SearchArgs { SearchTerm = searchTerm };
                _findAnglersSearchViewModelComponent.SearchDelayed(args, null, cancellationTokenSource.Token);
                oldCancellationSource?.Cancel();
            }
            catch (Exception exception)
            {
                Log.Exception(exception);
                await ShowInlineError(exception);
            }
        }

        private Task RequestMoreData()
            => ExecuteProtected(async () =>
            {
                // No request is made once ReachedDataEnd is set.
                if (ReachedDataEnd)
                {
                    return;
                }

                await _findAnglersSearchViewModelComponent.RequestMoreData(_cancellationTokenSource.Token);
            });

        protected async Task BuildRecentlyUsedAsync()
        {
            var items = new List<IFAItem>();
            // Recently used user entities are requested with 10 as the count argument; a null or
            // empty result yields an empty list.
            var recentUsed = _recentlyUsedManager.Get(EntityType.User, 10);
            if (recentUsed != null && recentUsed.Count > 0)
            {
                items.Add(new FAListHeaderItem() { Title = Strings.Recent.ToUpper() });
                FAListDataItem itemVM = null;
                foreach (var entity in recentUsed)
                {
                    itemVM = _listItemBuilder.BuildDataItem(
                        entity,
                        ListMode.SinglePick,
                        true,
                        new FAMvxAsyncCommand<FAListDataItem>(ItemSelected), EntityType.User);

                    items.Add(itemVM);
                }
            }

            // The equality callback always returns false, so no existing item is matched to a new
            // one and the search list is replaced with these items.
            await SearchItems.BatchUpdate()
                    .Switch(items, (a, b) => false)
                    .ApplyAsync(AliveToken);
        }

        protected override void OnInviteOptionSelected(MenuItem menuItem)
        {
            base.OnInviteOptionSelected(menuItem);

            // Picking the "contacts" invite option moves the screen to the Contacts tab, index 1.
            if (menuItem.Id == "contacts")
            {
                PageIndex = (int)TabTypes.Contacts;
            }
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // Stored as bool.ToString, giving "True" or "False", which bool.Parse on restore reads
            // back.
            bundle.Data[BundleKey] = _marketingInviteOriginAlreadySet.ToString();
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            base.OnSerializedDataRestored(bundleKey, serializedParameter);

            _marketingInviteOriginAlreadySet = bool.Parse(serializedParameter);
        }

        /// <summary>
        /// The numeric values of these members are used as PageIndex values.
        /// </summary>
        public enum TabTypes
        {
            Suggested,
            Contacts,
            Facebook
        }

        /// <summary>
        /// SearchTerm is optional
        /// MarketingInviteOriginAlreadySet is optional: set it only if another screen has already started an invite funnel and we don't want to set it again
        /// </summary>
        public class Parameters : AnglerListViewModel.IAnglerListParameters
        {
            public string SearchTerm { get; set; }
            /// <summary>
            /// Left unset it is Suggested, index 0, so the first tab opens.
            /// </summary>
            public TabTypes LandingTab { get; set; }
            public IReadonlyGroup Group { get; set; }
            public IReadonlyFAPage FAPage { get; set; }
            public bool IsGroupNew { get; set; }
            public bool MarketingInviteOriginAlreadySet { get; set; }
        }
    }
}
