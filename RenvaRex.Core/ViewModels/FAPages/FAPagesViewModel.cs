/*
 * Builds the business pages list. Initialize shows a placeholder, loads the user's own pages,
 * keeps those the helper accepts, refreshes the my-pages cache, lists them under a header and then
 * loads the first page of recommended pages. Later pages arrive through RequestMoreData: in search
 * mode it goes to the search component, which fills SearchItems, and otherwise to
 * LoadRecommendedPageAsync, which follows the inherited pagination token. Every listed page passes
 * through BuildItems, which records it by id so ShowDetail can pass it on. Each search term runs
 * under its own cancellation source linked to AliveToken, and the next term replaces it.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.FAPages;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.FAPages.Components;
using RenvaRex.Core.ViewModels.FAPages.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.FAPages
{
    /// <summary>
    /// The business pages screen that the More menu and deep links open: the pages the user runs,
    /// then recommended pages page by page, a page search (its component works on this screen's
    /// SearchItems) and page creation. Opening a row shows the page's details.
    /// </summary>
    public class FAPagesViewModel : FAListViewModel
    {
        private const string MESSAGE_ICON = "fa_pages";

        private readonly IFAPagesService _faPagesService;
        private readonly IFAPagesHelper _faPagesHelper;
        private readonly IMyFAPagesCache _myFAPagesCache;
        private readonly IListItemBuilder _listItemBuilder;
        private readonly IFAPagesSearchViewModelComponent _searchViewModelComponent;
        /// <summary>
        /// Holds every page turned into a row by BuildItems, keyed by id; a later page with the
        /// same id replaces the earlier one. Search results are built by the component and never
        /// land here, so they open with no page unless the same id was listed.
        /// </summary>
        private readonly Dictionary<string, IReadonlyFAPage> _pages = new Dictionary<string, IReadonlyFAPage>();
        /// <summary>
        /// Cancelled whenever the term changes, so a slower earlier search cannot add its results
        /// after a newer one; being linked to AliveToken, it also ends with the screen.
        /// </summary>
        private CancellationTokenSource _searchCancellationTokenSource;
        private bool _isSearchMode;

        protected override string MessageIcon => MESSAGE_ICON;

        public override FAObservableCollection<IFAItem> SearchItems { get; } = new FAObservableCollection<IFAItem>();

        public string SearchTerm { get; private set; }

        public bool IsSearchMode
        {
            get => _isSearchMode;
            private set => SetProperty(ref _isSearchMode, value);
        }

        public IMvxAsyncCommand<string> SearchCommand { get; }
        public IMvxAsyncCommand CreatePageCommand { get; }

        public FAPagesViewModel(
            ICoreServices coreServices,
            IMvxHelper mvxHelper,
            IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent,
            IFAPagesService faPagesService,
            IFAPagesHelper faPagesHelper,
            IMyFAPagesCache myFAPagesCache,
            IListItemBuilder listItemBuilder,
            IFAPagesSearchViewModelComponent searchViewModelComponent)
            : base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
        {
            _faPagesService = faPagesService;
            _faPagesHelper = faPagesHelper;
            _myFAPagesCache = myFAPagesCache;
            _listItemBuilder = listItemBuilder;
            _searchViewModelComponent = searchViewModelComponent;
            // Gives the component this view model, whose SearchItems it fills; this has to happen
            // before SearchCommand can run a search.
            _searchViewModelComponent.Initialize(this);

            SearchCommand = new FAMvxAsyncCommand<string>(SearchAsync);
            CreatePageCommand = new FAMvxAsyncCommand(CreatePageAsync);

            ViewName = Strings.RenvaRexPages_Title;
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Pages";
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            try
            {
                // A lone placeholder row stands in for the list while the first requests run; the
                // later AddRangeAsync calls pass the same placeholder test.
                await Items.SwitchToAsync(new List<IFAItem> { new FAListPlaceholderItem() }, _cancellationTokenSource.Token);

                // A null token asks for the first batch; the returned token is discarded, so only
                // that one batch of own pages is ever shown.
                var (myPages, _) = await _faPagesService.GetMyFAPages(null, _cancellationTokenSource.Token);
                // A null result becomes an empty list. The helper keeps only pages whose
                // membership is Owner or Admin, so followed pages fall through to the recommended
                // section.
                var ownPages = myPages?.Where(_faPagesHelper.ShouldShowOnMyPages).ToList() ?? new List<IReadonlyFAPage>();
                // The pages the user runs are what the More menu lists under my pages.
                _myFAPagesCache.Update(ownPages.Select(p => new FAPageSummary { Id = p.Id, Name = p.Name, ProfilePhoto = p.ProfilePhoto }).ToList());

                var items = new List<IFAItem>();
                // With no own pages, neither the header nor any rows are added, and the
                // recommended section starts the list.
                if (ownPages.Any())
                {
                    items.Add(new FAListHeaderItem { Title = "MY PAGES" });
                    items.AddRange(BuildItems(ownPages));
                }

                // BuildItems is lazy, but AddRange enumerates it here, so _pages holds the own
                // pages before any row can be tapped.
                await Items.AddRangeAsync(items, _cancellationTokenSource.Token, i => i is FAListPlaceholderItem);
                await LoadRecommendedPageAsync(_cancellationTokenSource.Token);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                await ShowInlineError(ex);
            }
        }

        /// <summary>
        /// A blank term leaves search mode; any other term starts a delayed search whose results go
        /// to SearchItems.
        /// </summary>
        public override async Task SearchAsync(string searchTerm)
        {
            try
            {
                // Trimming makes " cafe " and "cafe" the same term; null stays null.
                searchTerm = searchTerm?.Trim();
                // A repeated term returns before anything is cancelled, so the running search
                // keeps going. Null and null also count as equal here.
                if (SearchTerm == searchTerm)
                {
                    return;
                }

                SearchTerm = searchTerm;
                // Cancelled before either branch, so clearing the search also stops a pending
                // search from filling SearchItems.
                _searchCancellationTokenSource?.Cancel();

                if (string.IsNullOrEmpty(searchTerm))
                {
                    IsSearchMode = false;
                    await _searchViewModelComponent.ClearAsync(AliveToken);
                    return;
                }

                IsSearchMode = true;
                // A fresh source is made for each term, because the previous one has just been
                // cancelled.
                _searchCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
                _searchViewModelComponent.SearchDelayed(new FAPageSearchArgs { SearchTerm = searchTerm }, null, _searchCancellationTokenSource.Token);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                await ShowInlineError(ex);
            }
        }

        /// <summary>
        /// In search mode, paging uses the current term's token, so a page requested for an old
        /// term stops once the term changes; the given token is used only when no search has
        /// started.
        /// </summary>
        protected override Task RequestMoreData(CancellationToken cancellationToken)
            => IsSearchMode
                ? _searchViewModelComponent.RequestMoreData(_searchCancellationTokenSource?.Token ?? cancellationToken)
                : LoadRecommendedPageAsync(cancellationToken);

        /// <summary>
        /// Listed pages open with what is known of them already; pages found by a search open by id.
        /// </summary>
        protected override Task ShowDetail(FAListDataItem item)
        {
            // An unknown id leaves page null, and the details screen receives only the id.
            _pages.TryGetValue(item.Id, out var page);
            return NavigationService.Navigate<FAPageDetailsViewModel, FAPageDetailsViewModel.Parameters>(new FAPageDetailsViewModel.Parameters
            {
                Id = item.Id,
                FAPage = page
            });
        }

        private async Task LoadRecommendedPageAsync(CancellationToken cancellationToken)
        {
            // A null token means no recommended batch has been stored yet; this decides both the
            // header and the empty message.
            var isFirstPage = _paginationToken == null;
            var (pages, paginationToken) = await _faPagesService.GetRecommendedFAPages(_paginationToken, cancellationToken);
            // Returning before the token is stored means the next request asks for the same batch
            // again instead of skipping it.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            _paginationToken = paginationToken;
            // An empty or null token marks the last batch, and no placeholder is added to ask for
            // more.
            ReachedDataEnd = string.IsNullOrEmpty(paginationToken);

            var items = new List<IFAItem>();
            if (isFirstPage && pages?.Any() == true)
            {
                items.Add(new FAListHeaderItem { Title = "RECOMMENDED PAGES" });
            }

            items.AddRange(BuildItems(pages ?? new List<IReadonlyFAPage>()));

            // The message appears only when the whole screen is empty: this is the first batch, no
            // own-page rows are listed and the batch added nothing, not even a header.
            if (isFirstPage && !Items.OfType<FAListDataItem>().Any() && items.Count == 0)
            {
                items.Add(new FAListMessageItem { Title = "There are no pages to show right now", Image = MESSAGE_ICON });
            }

            // The trailing placeholder is the row that, when reached, leads to RequestMoreData for
            // the next batch.
            if (!ReachedDataEnd)
            {
                items.Add(new FAListPlaceholderItem());
            }

            await Items.AddRangeAsync(items, cancellationToken, i => i is FAListPlaceholderItem);
        }

        /// <summary>
        /// Lazy: _pages is filled only as the caller enumerates the result, one entry per page.
        /// </summary>
        private IEnumerable<IFAItem> BuildItems(IEnumerable<IReadonlyFAPage> pages)
        {
            foreach (var page in pages)
            {
                _pages[page.Id] = page;
                yield return _listItemBuilder.BuildDataItem(page.ToCommunity());
            }
        }

        private Task CreatePageAsync()
            => ExecuteProtected(async () =>
            {
                // An unverified account is handed to the unverified-user flow and never reaches
                // the creation screen.
                if (!Preferences.IsAccountVerified)
                {
                    await CoreServices.UnverifiedUserService.HandleUnverifiedUser();
                    return;
                }

                await NavigationService.Navigate<FAPageCreateGetStartedViewModel>();
            });
    }
}
