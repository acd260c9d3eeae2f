/*
 * Runs the map's discovery sheet. Show stores the region and pin settings, opens the sheet and
 * calls LoadAsync, which fetches per-tab counts, fixes the selected tab, rebuilds the tabs and
 * loads the first page of that tab. ShowDebounced waits before calling Show, so that a newer call
 * can replace an older one. The component abandons earlier work by renewing one of two token
 * sources: one for the debounce delay and one for loading. Per-tab sorts and per-tab type
 * exclusions are kept in memory, keyed by tab index, and are applied to every later request.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Services.Maps;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Location;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Maps.Data;
using RenvaRex.Core.ViewModels.Maps.Utils;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Maps.Components;

/// <summary>
/// The discovery sheet of the map: counts per tab for the visible region, and the paged list of
/// the selected tab, sorted and filtered per tab. Regions too large to list only ask the user to
/// zoom in. Posts need the exact post location feature; without it the posts tab shows the VIP
/// card instead of a list.
/// </summary>
public class DiscoveryViewModelComponent : BaseViewModelComponent, IDiscoveryViewModelComponent
{
    /// <summary>
    /// Regions whose latitude or longitude span is larger than this (in degrees) are not listed.
    /// </summary>
    private const double MaxAreaSpanDegrees = 1.0;
    /// <summary>
    /// Number of items asked for per list request; further pages are fetched with the pagination
    /// token the service returns.
    /// </summary>
    private const int PageSize = 20;
    /// <summary>
    /// A ShowDebounced call that arrives within 500 ms of the previous one renews the debounce
    /// source, and the earlier call's delay ends in cancellation, so only the last region of a pan
    /// gets loaded.
    /// </summary>
    private static readonly TimeSpan DebounceDelay = TimeSpan.FromMilliseconds(500);

    private readonly IDiscoveryService _discoveryService;
    private readonly IDiscoveryTabsBuilder _tabsBuilder;
    private readonly IDiscoveryTagsBuilder _tagsBuilder;
    private readonly IDiscoveryListItemViewModelBuilder _listItemBuilder;
    private readonly IDiscoveryUsageTracker _usageTracker;
    private readonly IMembershipLevelService _membershipLevelService;
    private readonly IDetailsNavigationService _detailsNavigationService;
    private readonly IFavoriteHelper _favoriteHelper;
    private readonly IFollowHelper _followHelper;
    /// <summary>
    /// Holds the token of the current load. Show, SelectTab, EditSort and EditFilters renew it, and
    /// Hide and ViewDestroy renew it with no linked token. Pagination and favourite toggles read
    /// its current Token without renewing it, so they share the running load's token.
    /// </summary>
    private readonly RenewableCancellationTokenSource _loadTokenSource = new RenewableCancellationTokenSource();
    private readonly RenewableCancellationTokenSource _debounceTokenSource = new RenewableCancellationTokenSource();
    /// <summary>
    /// Keeps the sort per tab and the posts list mode for the life of the component; Show does not
    /// reset either.
    /// </summary>
    private readonly DiscoverySettings _discoverySettings = new DiscoverySettings();
    /// <summary>
    /// Maps a tab index to the entity types the user unchecked in Filter. A missing key means
    /// nothing is excluded for that tab. The lists feed both the counts request and the page
    /// requests.
    /// </summary>
    private readonly Dictionary<int, List<EntityType>> _localExcludedTypes = new Dictionary<int, List<EntityType>>();

    /// <summary>
    /// Stays default (never cancelled) until SetMasterToken is called; every load token is linked
    /// to it.
    /// </summary>
    private CancellationToken _masterToken;
    private MapRegion _mapRegion;
    private MapDataSettings _mapDataSettings = new MapDataSettings();
    /// <summary>
    /// The reference point for distances; when it is null, the centre of the region is used.
    /// </summary>
    private Coordinate _targetLocation;
    /// <summary>
    /// Null while the area is too large or before the counts request completes, and passed to the
    /// tabs builder as it is.
    /// </summary>
    private DiscoverItemCount _counts;
    private string _paginationToken;
    private bool _hasMorePages;
    /// <summary>
    /// Starts at 0. Each LoadAsync moves it to the first enabled tab if the stored index is
    /// disabled.
    /// </summary>
    private int _selectedTabIndex;
    private IEnumerable<DiscoveryTabItemViewModel> _tabs = Enumerable.Empty<DiscoveryTabItemViewModel>();
    /// <summary>
    /// Starts Hidden, so the first Show counts as a transition to visible and is tracked.
    /// </summary>
    private DisplayMode _displayMode = DisplayMode.Hidden;
    private bool _isCountsLoading;
    private bool _isAreaSizeTooBig;

    public DiscoveryViewModelComponent(
        ICoreServices coreServices,
        IDiscoveryService discoveryService,
        IDiscoveryTabsBuilder tabsBuilder,
        IDiscoveryTagsBuilder tagsBuilder,
        IDiscoveryListItemViewModelBuilder listItemBuilder,
        IDiscoveryUsageTracker usageTracker,
        IMembershipLevelService membershipLevelService,
        IDetailsNavigationService detailsNavigationService,
        IFavoriteHelper favoriteHelper,
        IFollowHelper followHelper,
        IMessageViewModelComponent emptyMessageViewModelComponent) : base(coreServices)
    {
        _discoveryService = discoveryService;
        _tabsBuilder = tabsBuilder;
        _tagsBuilder = tagsBuilder;
        _listItemBuilder = listItemBuilder;
        _usageTracker = usageTracker;
        _membershipLevelService = membershipLevelService;
        _detailsNavigationService = detailsNavigationService;
        _favoriteHelper = favoriteHelper;
        _followHelper = followHelper;
        EmptyMessageViewModelComponent = emptyMessageViewModelComponent;

        TabSelectedCommand = new FAMvxAsyncCommand<int>(SelectTab);
        // The upgrade is offered for the same ExactPostLocation feature whose absence locks the
        // posts tab.
        NavigateToUpgradeOverviewCommand = new FAMvxCommand(() => ExecuteProtected(() =>
            _membershipLevelService.NavigateToUpgradeOverviewAsync(Feature.ExactPostLocation, MembershipDiscoveryPlacements.VipMapBadge)));
        DisplayModeChangedCommand = new FAMvxAsyncCommand<DisplayMode>(ChangeDisplayMode);
        // Continues the list with the current load token; it does nothing once no further page
        // exists.
        PaginateCommand = new FAMvxCommand(() => ExecuteProtected(() => LoadItemsAsync(false)));
        ListModeChangedCommand = new FAMvxAsyncCommand<DiscoveryListModes>(ChangeListMode);
        EditSortCommand = new FAMvxAsyncCommand(EditSort);
        EditFiltersCommand = new FAMvxAsyncCommand(EditFilters);
        // Only raises the callback; zooming the map is left to whoever handles
        // OnZoomInToDiscoveryLevel.
        ZoomInCommand = new FAMvxAsyncCommand(() =>
        {
            OnZoomInToDiscoveryLevel?.Invoke();
            return Task.CompletedTask;
        });
    }

    /// <summary>
    /// Receives the previous mode and the new mode, and is invoked only when the mode actually
    /// changes.
    /// </summary>
    public Action<DisplayMode, DisplayMode>? OnDisplayModeChanged { get; set; }
    public Action? OnZoomInToDiscoveryLevel { get; set; }
    public FAObservableCollection<IListItem> Items { get; } = new FAObservableCollection<IListItem>();
    public IMessageViewModelComponent EmptyMessageViewModelComponent { get; }

    public IEnumerable<DiscoveryTabItemViewModel> Tabs
    {
        get => _tabs;
        private set => SetProperty(ref _tabs, value);
    }

    public DisplayMode DisplayMode
    {
        get => _displayMode;
        private set => SetProperty(ref _displayMode, value);
    }

    public bool IsCountsLoading
    {
        get => _isCountsLoading;
        private set => SetProperty(ref _isCountsLoading, value);
    }

    public bool IsAreaSizeTooBig
    {
        get => _isAreaSizeTooBig;
        private set => SetProperty(ref _isAreaSizeTooBig, value);
    }

    /// <summary>
    /// The upgrade is offered while posts are locked (no exact post location) and advertising is
    /// allowed at the map badge placement.
    /// </summary>
    public bool ShowVipBadge => ArePostsLocked && _membershipLevelService.IsAdvertisable(MembershipDiscoveryPlacements.VipMapBadge);

    /// <summary>
    /// The card replaces the posts list.
    /// </summary>
    public bool ShowVipCard => ShowVipBadge && IsPostsTabSelected;

    /// <summary>
    /// The banner sits above the lists of the other tabs.
    /// </summary>
    public bool ShowVipBanner => ShowVipBadge && !IsPostsTabSelected;

    public bool IsVisible => DisplayMode != DisplayMode.Hidden;

    /// <summary>
    /// Only the posts tab can switch layout; every other tab always reports List.
    /// </summary>
    public DiscoveryListModes DiscoveryListMode => IsPostsTabSelected ? _discoverySettings.PostListMode : DiscoveryListModes.List;

    /// <summary>
    /// The selector is hidden when the VIP card takes the place of the posts list.
    /// </summary>
    public bool ShowListModeSelector => IsPostsTabSelected && !ShowVipCard;

    /// <summary>
    /// The label depends on the tab's entity type, which is null for indexes missing from the
    /// builder's dictionary.
    /// </summary>
    public string SortingText => CurrentSort.GetDisplayName(SelectedEntityType);

    /// <summary>
    /// True only when the selected tab has a stored exclusion list that is not empty; saving a
    /// filter with every tag selected stores an empty list, which clears the badge.
    /// </summary>
    public bool ShowActiveFilterBadge => _localExcludedTypes.TryGetValue(_selectedTabIndex, out var excluded) && excluded.Any();

    /// <summary>
    /// Asks the tags builder on every read; the filter button shows only if the tab offers at least
    /// one type tag.
    /// </summary>
    public bool ShowFilters => _tagsBuilder.GetTypesTags(_selectedTabIndex, _mapDataSettings, ExcludedTypes(_selectedTabIndex)).Any();

    public IMvxAsyncCommand<int> TabSelectedCommand { get; }
    public IMvxCommand NavigateToUpgradeOverviewCommand { get; }
    public IMvxAsyncCommand<DisplayMode> DisplayModeChangedCommand { get; }
    public IMvxCommand PaginateCommand { get; }
    public IMvxAsyncCommand<DiscoveryListModes> ListModeChangedCommand { get; }
    public IMvxAsyncCommand EditSortCommand { get; }
    public IMvxAsyncCommand EditFiltersCommand { get; }
    public IMvxAsyncCommand ZoomInCommand { get; }

    private bool ArePostsLocked => !_membershipLevelService.IsEnabled(Feature.ExactPostLocation);

    private bool IsPostsTabSelected => _selectedTabIndex == DiscoveryTabsBuilder.Order.Posts;

    private EntityType? SelectedEntityType => _tabsBuilder.EntityTypeDictionary.TryGetValue(_selectedTabIndex, out var type) ? type : null;

    /// <summary>
    /// A tab with no stored sort falls back to Alphabetic.
    /// </summary>
    private DiscoverSort CurrentSort => _discoverySettings.SortDictionary.TryGetValue(_selectedTabIndex, out var sort) ? sort : DiscoverSort.Alphabetic;

    public void SetMasterToken(CancellationToken cancellationToken)
    {
        _masterToken = cancellationToken;
    }

    public void SetTargetLocation(Coordinate coordinate)
    {
        _targetLocation = coordinate;
    }

    public async Task Show(MapRegion mapRegion, MapDataSettings mapDataSettings, DisplayMode displayMode, CancellationToken cancellationToken)
    {
        // Links the caller's token with the master token and installs the result as the current
        // load token, so cancelling either one aborts this load.
        var token = _loadTokenSource.Renew(CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, _masterToken).Token);

        _mapRegion = mapRegion;
        // A null argument is replaced by defaults, because later steps read Pins from these
        // settings.
        _mapDataSettings = mapDataSettings ?? new MapDataSettings();

        var wasVisible = IsVisible;
        // Show never leaves the sheet hidden; a Hidden request opens it Collapsed instead.
        await SetDisplayMode(displayMode == DisplayMode.Hidden ? DisplayMode.Collapsed : displayMode);
        // Usage is tracked only on the transition from hidden to visible, so repeated Shows while
        // the sheet is open are not counted again.
        if (!wasVisible)
        {
            _usageTracker.TrackShow();
        }

        await ExecuteProtected(() => LoadAsync(token));
    }

    public async Task ShowDebounced(MapRegion currentMapRegion, MapDataSettings mapDataSettings, DisplayMode displayMode, CancellationToken cancellationToken)
    {
        // Renewing the debounce source for each call is what cancels the pending delay of the
        // previous call.
        var token = _debounceTokenSource.Renew(cancellationToken);
        try
        {
            await Task.Delay(DebounceDelay, token);
        }
        catch (OperationCanceledException)
        {
            // A later region replaced this one.
            return;
        }

        // The debounce token goes on into Show, so a newer ShowDebounced call can still cancel
        // this load after the delay has passed.
        await Show(currentMapRegion, mapDataSettings, displayMode, token);
    }

    public void Hide()
    {
        // Renewing the load source drops the load in progress before the sheet is hidden.
        _loadTokenSource.Renew();
        // The change is not awaited, so OnDisplayModeChanged may run after Hide has returned.
        SetDisplayMode(DisplayMode.Hidden).FireAndForget();
    }

    public void ViewDestroy()
    {
        // Both sources are renewed and no new work starts, which leaves any pending delay or load
        // without effect.
        _loadTokenSource.Renew();
        _debounceTokenSource.Renew();
    }

    private async Task LoadAsync(CancellationToken cancellationToken)
    {
        // The span is taken as an absolute value, so the order of the corners does not matter. For
        // example, Lat1 10.2 and Lat2 11.5 span 1.3 degrees, which is too big, while a region of
        // 0.8 by 0.9 degrees is listed. A null region also counts as too big.
        IsAreaSizeTooBig = _mapRegion == null
                           || Math.Abs(_mapRegion.Lat2 - _mapRegion.Lat1) > MaxAreaSpanDegrees
                           || Math.Abs(_mapRegion.Long2 - _mapRegion.Long1) > MaxAreaSpanDegrees;

        // Counts are cleared first, so a region that is too big builds its tabs without the
        // previous region's counts.
        _counts = null;
        if (!IsAreaSizeTooBig)
        {
            IsCountsLoading = true;
            try
            {
                // Exclusions are sent for the posts, access points and underwater structures tabs
                // only; exclusions on other tabs change their lists but not the counts.
                _counts = await _discoveryService.GetCounts(_mapRegion, _mapDataSettings,
                    ExcludedTypes(DiscoveryTabsBuilder.Order.Posts),
                    ExcludedTypes(DiscoveryTabsBuilder.Order.AccessPoints),
                    ExcludedTypes(DiscoveryTabsBuilder.Order.UnderwaterStructures),
                    cancellationToken);
            }
            finally
            {
                // Runs in a finally block, so the spinner also stops when the request is cancelled
                // or fails.
                IsCountsLoading = false;
            }
        }

        // A tab whose pins are off cannot stay selected; the first enabled one takes over.
        if (!_tabsBuilder.IsEntityEnabled(_selectedTabIndex, _mapDataSettings))
        {
            var firstEnabled = _tabsBuilder.GetIndexFirstEnabledEntity(_mapDataSettings);
            // A negative result (no enabled tab) keeps the old index.
            _selectedTabIndex = firstEnabled >= 0 ? firstEnabled : _selectedTabIndex;
        }

        // The tabs are rebuilt after the index is settled, so the selected flag matches the list
        // that is loaded next.
        await RebuildTabsAsync();
        await LoadItemsAsync(true, cancellationToken);
    }

    private async Task RebuildTabsAsync()
    {
        // Every derived property raised below depends on the selected tab or on membership state;
        // SelectTab relies on this method to refresh them.
        Tabs = await _tabsBuilder.CreateTabs(_mapDataSettings, _counts, IsAreaSizeTooBig, _selectedTabIndex);
        await RaisePropertyChanged(nameof(ShowVipBadge));
        await RaisePropertyChanged(nameof(ShowVipCard));
        await RaisePropertyChanged(nameof(ShowVipBanner));
        await RaisePropertyChanged(nameof(DiscoveryListMode));
        await RaisePropertyChanged(nameof(ShowListModeSelector));
        await RaisePropertyChanged(nameof(SortingText));
        await RaisePropertyChanged(nameof(ShowActiveFilterBadge));
        await RaisePropertyChanged(nameof(ShowFilters));
    }

    /// <summary>
    /// Uses the current load token without renewing it; pagination takes this path.
    /// </summary>
    private Task LoadItemsAsync(bool reset) => LoadItemsAsync(reset, _loadTokenSource.Token);

    /// <summary>
    /// A reset loads the first page of the selected tab in place of the list; otherwise the next
    /// page is added, when there is one.
    /// </summary>
    private async Task LoadItemsAsync(bool reset, CancellationToken cancellationToken)
    {
        // A next-page request after a page that returned no pagination token is ignored.
        if (!reset && !_hasMorePages)
        {
            return;
        }

        if (reset)
        {
            // Pagination state is cleared before any early return, so after a reset that hits the
            // too-big or locked branch, paginating does nothing.
            _paginationToken = null;
            _hasMorePages = false;
        }

        if (IsAreaSizeTooBig || _mapRegion == null)
        {
            // The list is emptied and the zoom hint is shown in its place.
            await Items.SwitchToAsync(new List<IListItem>(), cancellationToken);
            EmptyMessageViewModelComponent.Show("Zoom in to discover", "The visible area is too large. Zoom in on the map to see what is there.");
            return;
        }

        // For locked posts, the list is emptied and the message hidden, because the VIP card fills
        // that space.
        if (IsPostsTabSelected && ArePostsLocked)
        {
            await Items.SwitchToAsync(new List<IListItem>(), cancellationToken);
            EmptyMessageViewModelComponent.ShowMessage = false;
            return;
        }

        var (items, paginationToken) = await GetPageAsync(reset ? null : _paginationToken, cancellationToken);
        _paginationToken = paginationToken;
        // A null or empty token means the last page has been reached.
        _hasMorePages = !string.IsNullOrEmpty(paginationToken);

        // A null page is treated as empty. Each row is given this component's favourite, follow
        // and detail handlers.
        var viewModels = (items ?? Enumerable.Empty<DiscoveryItem>())
            .Select(item => (IListItem)_listItemBuilder.Build(item, ToggleFavorite, ToggleFollow, ShowDetail))
            .ToList();

        // A reset replaces the whole collection and decides which message to show, while a next
        // page is appended and leaves the message as it is.
        if (reset)
        {
            await Items.SwitchToAsync(viewModels, cancellationToken);
            if (viewModels.Count == 0)
            {
                EmptyMessageViewModelComponent.Show("Nothing found here", "Move the map or change the filters to discover more.");
            }
            else
            {
                EmptyMessageViewModelComponent.ShowMessage = false;
            }
        }
        else
        {
            await Items.AddRangeAsync(viewModels, cancellationToken);
        }
    }

    /// <summary>
    /// The types the user filtered out of the tab are dropped from the pins sent with the request.
    /// </summary>
    private async Task<(IEnumerable<DiscoveryItem>, string)> GetPageAsync(string paginationToken, CancellationToken cancellationToken)
    {
        var excluded = ExcludedTypes(_selectedTabIndex);
        // Works on a deep clone so that dropping excluded pins does not change the shared settings
        // used for counts and tabs. For example, pins [A, B, C] with B excluded are sent as [A,
        // C].
        var settings = _mapDataSettings.DeepCloneByExpressionTrees();
        settings.Pins = settings.Pins.Where(p => !excluded.Contains(p)).ToList();
        var target = _targetLocation ?? _mapRegion.Center;
        var sort = CurrentSort;

        // Each tab index maps to one service call. An unknown index returns an empty page with a
        // null token, which ends pagination.
        switch (_selectedTabIndex)
        {
            case DiscoveryTabsBuilder.Order.Posts:
                var (posts, postsToken) = await _discoveryService.GetPosts(_mapRegion, settings, target, sort, PageSize, paginationToken, cancellationToken);
                return (posts, postsToken);
            case DiscoveryTabsBuilder.Order.Waters:
                var (waters, watersToken) = await _discoveryService.GetWaters(_mapRegion, settings, target, sort, PageSize, paginationToken, cancellationToken);
                return (waters, watersToken);
            case DiscoveryTabsBuilder.Order.Species:
                var (species, speciesToken) = await _discoveryService.GetFishSpecies(_mapRegion, settings, target, sort, PageSize, paginationToken, cancellationToken);
                return (species, speciesToken);
            case DiscoveryTabsBuilder.Order.Anglers:
                var (anglers, anglersToken) = await _discoveryService.GetAnglers(_mapRegion, settings, target, sort, PageSize, paginationToken, cancellationToken);
                return (anglers, anglersToken);
            case DiscoveryTabsBuilder.Order.AccessPoints:
                var (accessPoints, accessPointsToken) = await _discoveryService.GetAccessPoints(_mapRegion, settings, target, sort, PageSize, paginationToken, cancellationToken);
                return (accessPoints, accessPointsToken);
            case DiscoveryTabsBuilder.Order.UnderwaterStructures:
                var (structures, structuresToken) = await _discoveryService.GetUnderwaterStructures(_mapRegion, settings, target, sort, PageSize, paginationToken, cancellationToken);
                return (structures, structuresToken);
            case DiscoveryTabsBuilder.Order.Buoys:
                var (buoys, buoysToken) = await _discoveryService.GetBuoys(_mapRegion, settings, target, sort, PageSize, paginationToken, cancellationToken);
                return (buoys, buoysToken);
            case DiscoveryTabsBuilder.Order.Gauges:
                var (gauges, gaugesToken) = await _discoveryService.GetGauges(_mapRegion, settings, target, sort, PageSize, paginationToken, cancellationToken);
                return (gauges, gaugesToken);
            default:
                return (Enumerable.Empty<DiscoveryItem>(), null);
        }
    }

    private List<EntityType> ExcludedTypes(int tabIndex) =>
        _localExcludedTypes.TryGetValue(tabIndex, out var excluded) ? excluded : new List<EntityType>();

    private Task SelectTab(int index) => ExecuteProtected(async () =>
    {
        // A tap on a disabled tab is ignored, and the selection stays as it was.
        if (!_tabsBuilder.IsEntityEnabled(index, _mapDataSettings))
        {
            return;
        }

        _selectedTabIndex = index;
        _usageTracker.TrackActiveTab(index);
        await RebuildTabsAsync();
        // The new load is linked to the master token only; the token passed to an earlier Show no
        // longer applies.
        await LoadItemsAsync(true, _loadTokenSource.Renew(_masterToken));
    });

    private async Task SetDisplayMode(DisplayMode displayMode)
    {
        var previous = DisplayMode;
        // Setting the same mode again raises no property change and does not invoke the callback.
        if (previous == displayMode)
        {
            return;
        }

        DisplayMode = displayMode;
        await RaisePropertyChanged(nameof(IsVisible));
        OnDisplayModeChanged?.Invoke(previous, displayMode);
    }

    private Task ChangeDisplayMode(DisplayMode displayMode) => ExecuteProtected(async () =>
    {
        // Expansion is tracked only when the sheet was not already expanded.
        if (displayMode == DisplayMode.Expanded && DisplayMode != DisplayMode.Expanded)
        {
            _usageTracker.TrackExpanded();
        }

        await SetDisplayMode(displayMode);
    });

    private Task ChangeListMode(DiscoveryListModes listMode) => ExecuteProtected(async () =>
    {
        // Only the stored mode changes; no reload happens.
        _discoverySettings.PostListMode = listMode;
        await RaisePropertyChanged(nameof(DiscoveryListMode));
    });

    private Task EditSort() => ExecuteProtected(async () =>
    {
        // The selector allows a single choice and requires exactly one selected tag.
        var result = await _coreServices.NavigationService.Navigate<TagSelectorViewModel, TagSelectorViewModel.Parameters, TagSelectorResult>(
            new TagSelectorViewModel.Parameters
            {
                Title = "Sort By",
                Tags = _tagsBuilder.GetSortTags(_selectedTabIndex, CurrentSort, SelectedEntityType).ToList(),
                AllowMultiselect = false,
                MinimalCountSelected = 1
            });

        var selected = result?.Tags?.FirstOrDefault(t => t.Selected);
        // Returns without change when the selector was dismissed, when no tag is selected, when
        // the tag Id is not a DiscoverSort name, or when the sort did not change.
        if (selected == null || !Enum.TryParse<DiscoverSort>(selected.Id, out var sort) || sort == CurrentSort)
        {
            return;
        }

        // The sort is stored for the current tab only; other tabs keep their own sorts.
        _discoverySettings.SortDictionary[_selectedTabIndex] = sort;
        await RaisePropertyChanged(nameof(SortingText));
        await LoadItemsAsync(true, _loadTokenSource.Renew(_masterToken));
    });

    /// <summary>
    /// Unselected type tags are kept as the tab's local exclusions; the counts follow them too.
    /// </summary>
    private Task EditFilters() => ExecuteProtected(async () =>
    {
        var tags = _tagsBuilder.GetTypesTags(_selectedTabIndex, _mapDataSettings, ExcludedTypes(_selectedTabIndex)).ToList();
        // With no type tags to offer, the selector is not opened.
        if (!tags.Any())
        {
            return;
        }

        var result = await _coreServices.NavigationService.Navigate<TagSelectorViewModel, TagSelectorViewModel.Parameters, TagSelectorResult>(
            new TagSelectorViewModel.Parameters
            {
                Title = "Filter",
                Tags = tags,
                AllowMultiselect = true,
                MinimalCountSelected = 1
            });

        // A dismissed selector leaves the exclusions unchanged.
        if (result?.Tags == null)
        {
            return;
        }

        // Only enabled, unselected tags become exclusions; disabled tags and Ids that do not parse
        // as EntityType are dropped. For example, A selected, B unselected and C disabled gives
        // [B].
        _localExcludedTypes[_selectedTabIndex] = result.Tags
            .Where(t => t.Enabled && !t.Selected)
            .Select(t => Enum.TryParse<EntityType>(t.Id, out var type) ? type : (EntityType?)null)
            .Where(t => t.HasValue)
            .Select(t => t.Value)
            .ToList();

        // Runs a full LoadAsync rather than a list reload, so the counts and tabs also reflect the
        // new exclusions.
        await LoadAsync(_loadTokenSource.Renew(_masterToken));
    });

    private Task ShowDetail(DiscoveryListItemViewModel item) => ExecuteProtected(() =>
        _detailsNavigationService.ShowDetailsAsync(new FAEntity { Id = item.Id, Type = item.Type, Description = item.Name?.ToString() }));

    private Task ToggleFavorite(DiscoveryListItemViewModel item) => ExecuteProtected(async () =>
    {
        // One adapter serves as both the entity and the owner, so the helper writes the new state
        // straight onto the row, whose IsFavorite raises a change notification.
        var favorite = new DiscoveryFavorite(item);
        await _favoriteHelper.ToggleFavoriteAsync(favorite, favorite, _loadTokenSource.Token);
    });

    private Task ToggleFollow(DiscoveryListItemViewModel item) => ExecuteProtected(async () =>
    {
        // The row flips IsFollowing only when the helper returns true; otherwise it keeps its old
        // state.
        if (await _followHelper.ToggleFollowAsync(item.Id, item.Type, item.IsFollowing))
        {
            item.IsFollowing = !item.IsFollowing;
        }
    });

    /// <summary>
    /// A row as the favourite helper sees it: the entity and the owner whose state it changes.
    /// </summary>
    private class DiscoveryFavorite(DiscoveryListItemViewModel item) : IFavoriteEntity, IFavoriteOwner
    {
        public string Id
        {
            get => item.Id;
            // Writing Id through the adapter changes the row's Id.
            set => item.Id = value;
        }

        public EntityType Type => item.Type;

        public bool IsFavorite => item.IsFavorite;

        public void SetFavorite(bool newStatus) => item.IsFavorite = newStatus;
    }
}
