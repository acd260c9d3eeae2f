/*
 * Fills one paged list with the user's own groups under a header, then recommended groups appended
 * a page at a time. While a search term is set, a separate search list is used instead. Initialize
 * shows a placeholder, loads the user's groups and then the first recommended page.
 * RequestMoreData, called by the base list, pages either the search component or the recommended
 * groups, depending on IsSearchMode. Each group turned into a list item is remembered by id in
 * _groups, so ShowDetail can pass the whole group on. The _paginationToken field tells the first
 * recommended page from later ones.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.Groups.Components;
using RenvaRex.Core.ViewModels.Groups.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Groups
{
    /// <summary>
    /// The explore-groups screen: the user's groups, then recommended groups page by page, a group
    /// search, and group creation.
    /// </summary>
    public class GroupsViewModel : FAListViewModel, IMvxViewModel<GroupsViewModel.Parameters>
    {
        /// <summary>
        /// Used both as the screen's MessageIcon and as the image of the empty-list message.
        /// </summary>
        private const string MESSAGE_ICON = "groups_gray_icon";

        private readonly IGroupsListDataLoader _groupsListDataLoader;
        private readonly IListItemBuilder _listItemBuilder;
        private readonly IGroupsSearchViewModelComponent _groupsSearchViewModelComponent;
        /// <summary>
        /// Keyed by group id and filled by BuildItems as its items are enumerated. A group seen
        /// again on a later page replaces the earlier entry.
        /// </summary>
        private readonly Dictionary<string, IReadonlyGroup> _groups = new Dictionary<string, IReadonlyGroup>();
        /// <summary>
        /// Replaced on every non-blank search. Because it is linked to AliveToken, closing the
        /// screen also cancels the running search.
        /// </summary>
        private CancellationTokenSource _searchCancellationTokenSource;
        private bool _hasPendingRequests;
        /// <summary>
        /// Decides which source RequestMoreData pages: the search component or the recommended
        /// groups.
        /// </summary>
        private bool _isSearchMode;

        protected override string MessageIcon => MESSAGE_ICON;

        public override FAObservableCollection<IFAItem> SearchItems { get; } = new FAObservableCollection<IFAItem>();

        /// <summary>
        /// Holds the trimmed term, so SearchAsync can skip a term it already handled.
        /// </summary>
        public string SearchTerm { get; private set; }

        public bool IsSearchMode
        {
            get => _isSearchMode;
            private set => SetProperty(ref _isSearchMode, value);
        }

        public bool HasPendingRequests
        {
            get => _hasPendingRequests;
            private set => SetProperty(ref _hasPendingRequests, value);
        }

        public IMvxAsyncCommand<string> SearchCommand { get; }
        public IMvxAsyncCommand CreateGroupCommand { get; }

        public GroupsViewModel(
            ICoreServices coreServices,
            IMvxHelper mvxHelper,
            IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent,
            IGroupsListDataLoader groupsListDataLoader,
            IListItemBuilder listItemBuilder,
            IGroupsSearchViewModelComponent groupsSearchViewModelComponent)
            : base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
        {
            _groupsListDataLoader = groupsListDataLoader;
            _listItemBuilder = listItemBuilder;
            _groupsSearchViewModelComponent = groupsSearchViewModelComponent;
            // The search component receives this view model before either command exists.
            _groupsSearchViewModelComponent.Initialize(this);

            SearchCommand = new FAMvxAsyncCommand<string>(SearchAsync);
            CreateGroupCommand = new FAMvxAsyncCommand(CreateGroupAsync);

            ViewName = "Groups";
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Groups";
        }

        public void Prepare(Parameters parameter)
        {
            // A null parameter counts as no pending requests. In MvvmCross, Prepare runs before
            // Initialize.
            HasPendingRequests = parameter?.HasPendingRequests ?? false;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            try
            {
                // A single placeholder is shown while the user's groups are fetched.
                await Items.SwitchToAsync(new List<IFAItem> { new FAListPlaceholderItem() }, _cancellationTokenSource.Token);

                // Only the groups are used; the second part of the result is discarded, so the
                // user's own groups are not paged here.
                var (myGroups, _) = await _groupsListDataLoader.GetMyGroups(true, null, _cancellationTokenSource.Token);
                var items = new List<IFAItem>();
                // The test is false for both null and empty, so no MY GROUPS header appears
                // without groups.
                if (myGroups?.Any() == true)
                {
                    items.Add(new FAListHeaderItem { Title = "MY GROUPS" });
                    items.AddRange(BuildItems(myGroups));
                }

                await Items.AddRangeAsync(items, _cancellationTokenSource.Token, i => i is FAListPlaceholderItem);
                // Runs after the user's groups are added, so the recommended section follows them.
                // LoadRecommendedPageAsync also looks at Items for data items when it decides
                // whether to show the empty message.
                await LoadRecommendedPageAsync(_cancellationTokenSource.Token);
            }
            catch (Exception ex)
            {
                // Groups already added stay in the list; the inline error is shown in addition to
                // them.
                Log.Exception(ex);
                await ShowInlineError(ex);
            }
        }

        /// <summary>
        /// A blank term leaves search mode; any other term starts a delayed search whose results
        /// go to SearchItems.
        /// </summary>
        public override async Task SearchAsync(string searchTerm)
        {
            try
            {
                // After trimming, "  cats " and "cats" are the same term, and the second one
                // returns early. A whitespace-only term becomes empty here.
                searchTerm = searchTerm?.Trim();
                if (SearchTerm == searchTerm)
                {
                    return;
                }

                SearchTerm = searchTerm;
                // Cancelled before the branch, so both clearing and a new term stop the previous
                // delayed search.
                _searchCancellationTokenSource?.Cancel();

                if (string.IsNullOrEmpty(searchTerm))
                {
                    IsSearchMode = false;
                    await _groupsSearchViewModelComponent.ClearAsync(AliveToken);
                    return;
                }

                IsSearchMode = true;
                // Each search gets its own source, so only that search is cancelled when the term
                // changes.
                _searchCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
                // Not awaited, so SearchAsync returns before any results arrive.
                _groupsSearchViewModelComponent.SearchDelayed(new GroupSearchArgs { SearchTerm = searchTerm }, null, _searchCancellationTokenSource.Token);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                await ShowInlineError(ex);
            }
        }

        /// <summary>
        /// In search mode the current search's token is preferred, so paging stops when the term
        /// changes. The passed token is used only if no search has started yet.
        /// </summary>
        protected override Task RequestMoreData(CancellationToken cancellationToken)
            => IsSearchMode
                ? _groupsSearchViewModelComponent.RequestMoreData(_searchCancellationTokenSource?.Token ?? cancellationToken)
                : LoadRecommendedPageAsync(cancellationToken);

        /// <summary>
        /// Groups found by a search are opened by id; listed groups are opened with what is known
        /// of them already.
        /// </summary>
        protected override async Task ShowDetail(FAListDataItem item)
        {
            // A miss gives a Group that carries only the id and title from the list item.
            var group = _groups.TryGetValue(item.Id, out var known)
                ? known
                : new Group { Id = item.Id, Name = item.Title };

            await NavigationService.Navigate<GroupDetailsViewModel, GroupDetailsViewModel.Parameters>(new GroupDetailsViewModel.Parameters
            {
                Group = group
            });
        }

        private async Task LoadRecommendedPageAsync(CancellationToken cancellationToken)
        {
            // Read before the token is replaced, so a null token marks this call as the first
            // page.
            var isFirstPage = _paginationToken == null;
            var (groups, paginationToken) = await _groupsListDataLoader.GetRecommendedGroups(_paginationToken, cancellationToken);
            // On cancellation the token and list stay untouched, so the same page can be requested
            // again.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            _paginationToken = paginationToken;
            // A null or empty token from the loader means there are no more pages.
            ReachedDataEnd = string.IsNullOrEmpty(paginationToken);

            var items = new List<IFAItem>();
            // The header goes only on the first page, and only when that page has groups.
            if (isFirstPage && groups?.Any() == true)
            {
                items.Add(new FAListHeaderItem { Title = "RECOMMENDED GROUPS" });
            }

            items.AddRange(BuildItems(groups ?? new List<IReadonlyGroup>()));

            // With no groups of the user's own and an empty first page, items is still empty, so
            // the message takes the place of the list.
            if (isFirstPage && !Items.OfType<FAListDataItem>().Any() && items.Count == 0)
            {
                items.Add(new FAListMessageItem { Title = "There are no groups to show right now", Image = MESSAGE_ICON });
            }

            // Added last so it follows the page's items; there is no placeholder once the end is
            // reached.
            if (!ReachedDataEnd)
            {
                items.Add(new FAListPlaceholderItem());
            }

            await Items.AddRangeAsync(items, cancellationToken, i => i is FAListPlaceholderItem);
        }

        /// <summary>
        /// Lazy iterator: _groups fills only while the caller enumerates the result. Each group is
        /// converted with ToCommunity before the item builder sees it.
        /// </summary>
        private IEnumerable<IFAItem> BuildItems(IEnumerable<IReadonlyGroup> groups)
        {
            foreach (var group in groups)
            {
                _groups[group.Id] = group;
                yield return _listItemBuilder.BuildDataItem(group.ToCommunity());
            }
        }

        private Task CreateGroupAsync()
            => ExecuteProtected(async () =>
            {
                // An unverified account is handed to the unverified-user handler and never reaches
                // group creation.
                if (!Preferences.IsAccountVerified)
                {
                    await CoreServices.UnverifiedUserService.HandleUnverifiedUser();
                    return;
                }

                await NavigationService.Navigate<GroupCreationBasicViewModel, GroupCreationBasicViewModel.Parameters>(new GroupCreationBasicViewModel.Parameters());
            });

        /// <summary>
        /// Given to Prepare when this screen is navigated to.
        /// </summary>
        public class Parameters
        {
            public bool HasPendingRequests { get; set; }
        }
    }
}
