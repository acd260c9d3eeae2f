/*
 * Runs the waypoints screen on top of a list component that owns the rows, paging, selection and
 * counts, while this class holds the query, the mode and the commands. SetParameters must be
 * called first, because it builds the strategy and hands the shared query, the row actions and the
 * loading callback to the list component. SetMasterToken supplies the lifetime token that every
 * load is linked to and that export, import and delete use directly. EnsureInitialized subscribes
 * to WaypointMessage and Deinitialize drops the subscription. Imports and deletions made here are
 * published as messages, so the subscription updates the list the same way it does for changes
 * made on other screens.
 */
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Imaging;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Services.Waypoints;
using RenvaRex.Core.Utilities.ViewModels;
using RenvaRex.Core.ViewModels.CatchStats;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Galleries.Components;
using RenvaRex.Core.ViewModels.Galleries.Data;
using RenvaRex.Core.ViewModels.Maps.Utils;
using RenvaRex.Core.ViewModels.Waypoints.Utilities;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Waypoints.Components;

/// <summary>
/// The waypoints screen: the user's waypoints filtered, grouped and paged through the catch stats
/// strategy, with selection for export and deletion, GPX import and export. Waypoints are a
/// membership feature: without it the list is not loaded and the VIP overlay is shown.
/// </summary>
public class WaypointsViewModelComponent : BaseViewModelComponent, IWaypointsViewModelComponent, IReloadEnabled
{
    /// <summary>
    /// The order the sort button steps through.
    /// </summary>
    private static readonly EntityGroupBy[] SortOrders =
    {
        EntityGroupBy.Date,
        EntityGroupBy.Alphabetic,
        EntityGroupBy.Type,
        EntityGroupBy.Closest,
    };

    /// <summary>
    /// Items, SelectedItems, SelectedCount, TotalCount and IsEmpty all come from this component, so
    /// the labels and flags below are computed from its state on every read.
    /// </summary>
    private readonly IWaypointsListViewModelComponent _listComponent;
    private readonly ICatchStatsStrategyFactory _strategyFactory;
    private readonly IWaypointsService _waypointsService;
    private readonly IFileImportService _fileImportService;
    private readonly ISharingPlugin _sharingPlugin;
    private readonly IDetailsNavigationService _detailsNavigationService;
    private readonly IWaypointsUsageTracker _usageTracker;

    /// <summary>
    /// One query object is handed by reference to the list component in SetParameters, so changing
    /// PostGroupBy or Filters here takes effect on the next reload. It starts grouped by date, the
    /// first entry of SortOrders.
    /// </summary>
    private readonly IQueryParametersViewModelComponent.QueryParameters _query = new()
    {
        PostGroupBy = EntityGroupBy.Date,
    };

    /// <summary>
    /// Null until SetParameters runs. IsExportMode and ShowImportButton read it as false while it
    /// is null, but ChangeFiltersAsync and ShowSelectionScreenAsync dereference it, so they need
    /// SetParameters to have run.
    /// </summary>
    private Parameters _parameters;
    private ICatchStatsStrategy _strategy;
    /// <summary>
    /// Stays the default token, which never cancels, until SetMasterToken is called.
    /// </summary>
    private CancellationToken _aliveToken;
    /// <summary>
    /// Replaced on each load, so cancelling it stops only the newest reload.
    /// </summary>
    private CancellationTokenSource _loadCancellationTokenSource;
    /// <summary>
    /// The ??= in EnsureInitialized keeps repeated calls from adding a second subscription.
    /// </summary>
    private MvxSubscriptionToken _waypointMessageToken;
    private bool _isLoadingListData;

    public WaypointsViewModelComponent(
        ICoreServices coreServices,
        IWaypointsListViewModelComponent listComponent,
        ICatchStatsStrategyFactory strategyFactory,
        IWaypointsService waypointsService,
        IFileImportService fileImportService,
        ISharingPlugin sharingPlugin,
        IDetailsNavigationService detailsNavigationService,
        IWaypointsUsageTracker usageTracker,
        IMessageViewModelComponent messageViewModelComponent,
        IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent,
        IMediaSizeService imageSizeService) : base(coreServices)
    {
        _listComponent = listComponent;
        _strategyFactory = strategyFactory;
        _waypointsService = waypointsService;
        _fileImportService = fileImportService;
        _sharingPlugin = sharingPlugin;
        _detailsNavigationService = detailsNavigationService;
        _usageTracker = usageTracker;
        MessageViewModelComponent = messageViewModelComponent;
        ImpressionTrackerViewModelComponent = impressionTrackerViewModelComponent;
        ImageSizeService = imageSizeService;

        // Paging, export, import and delete are flagged as needing network access, while sorting,
        // filtering and selection are not.
        PaginateCommand = new FAMvxAsyncCommand(() => ExecuteProtected(_listComponent.PageListAsync), requiresNetworkAccess: true);
        ChangeFiltersCommand = new FAMvxAsyncCommand(() => ExecuteProtected(ChangeFiltersAsync));
        ChangeListOrderCommand = new FAMvxAsyncCommand(() => ExecuteProtected(ChangeListOrderAsync));
        ItemSelectedCommand = new FAMvxAsyncCommand<IListItem>(item => ExecuteProtected(() => ItemSelectedAsync(item)));
        ShowMapCommand = new FAMvxAsyncCommand(() => ExecuteProtected(ShowMapAsync));
        ShowVipCommand = new FAMvxAsyncCommand(() => ExecuteProtected(ShowVipAsync));
        ShowSelectionScreenCommand = new FAMvxAsyncCommand(() => ExecuteProtected(ShowSelectionScreenAsync));
        ExportCommand = new FAMvxAsyncCommand(() => ExecuteProtected(ExportAsync), requiresNetworkAccess: true);
        ImportCommand = new FAMvxAsyncCommand(() => ExecuteProtected(ImportAsync), requiresNetworkAccess: true);
        DeleteCommand = new FAMvxAsyncCommand(() => ExecuteProtected(DeleteAsync), requiresNetworkAccess: true);
        SelectAllCommand = new FAMvxAsyncCommand(() => ExecuteProtected(ToggleSelectAllAsync));
        // A reload uses the default page size, not the big page.
        ReloadCommand = new FAMvxAsyncCommand(() => ExecuteProtected(() => LoadAsync()));
    }

    public IMessageViewModelComponent MessageViewModelComponent { get; }

    public IImpressionTrackerViewModelComponent ImpressionTrackerViewModelComponent { get; }

    public IMediaSizeService ImageSizeService { get; }

    public IMvxAsyncCommand PaginateCommand { get; }

    public IMvxAsyncCommand ChangeFiltersCommand { get; }

    public IMvxAsyncCommand ChangeListOrderCommand { get; }

    public IMvxAsyncCommand<IListItem> ItemSelectedCommand { get; }

    public IMvxAsyncCommand ShowMapCommand { get; }

    public IMvxAsyncCommand ShowVipCommand { get; }

    public IMvxAsyncCommand ShowSelectionScreenCommand { get; }

    public IMvxAsyncCommand ExportCommand { get; }

    public IMvxAsyncCommand ImportCommand { get; }

    public IMvxAsyncCommand DeleteCommand { get; }

    public IMvxAsyncCommand SelectAllCommand { get; }

    public IMvxAsyncCommand ReloadCommand { get; }

    public FAObservableCollection<IListItem> Items => _listComponent.Items;

    /// <summary>
    /// With 3 rows selected this reads "3 " followed by Strings.Selected.
    /// </summary>
    public string SelectedLabel => $"{_listComponent.SelectedCount} {Strings.Selected}";

    /// <summary>
    /// The singular is used only for exactly 1, so 0 waypoints reads with the plural.
    /// </summary>
    public string ShowingLabel => $"{_listComponent.TotalCount} {(_listComponent.TotalCount == 1 ? Strings.Waypoint : Strings.Waypoints)}";

    public string SelectAllLabel => HasSelectedAll ? Strings.UnselectAll : Strings.SelectAll;

    public bool IsLoadingListData
    {
        get => _isLoadingListData;
        private set => SetProperty(ref _isLoadingListData, value);
    }

    /// <summary>
    /// True once every waypoint of the list is selected.
    /// </summary>
    public bool HasSelectedAll => _listComponent.TotalCount > 0 && _listComponent.SelectedCount >= _listComponent.TotalCount;

    /// <summary>
    /// This is evaluated on each read, so a membership change appears after the next
    /// RaiseAllPropertiesChanged.
    /// </summary>
    public bool ShowVIPOverlay => !_coreServices.MembershipService.IsEnabled(Feature.Waypoints);

    /// <summary>
    /// While a load runs this is false, so the empty state is not shown in the middle of a reload.
    /// </summary>
    public bool IsEmpty => !IsLoadingListData && _listComponent.IsEmpty;

    /// <summary>
    /// Both Export and EmbeddedSelection turn a row tap into a selection toggle.
    /// </summary>
    public bool IsExportMode => _parameters?.Mode is WaypointsListMode.Export or WaypointsListMode.EmbeddedSelection;

    public bool ShowBottomButtons => IsExportMode && !ShowVIPOverlay;

    public bool ShowImportButton => _parameters?.Mode == WaypointsListMode.View && !ShowVIPOverlay;

    /// <summary>
    /// A missing highlight or filter object counts as no filter applied.
    /// </summary>
    public bool HasFiltersApplied => _query.HighlightsAndFilters?.Filters?.IsFiltered ?? false;

    /// <summary>
    /// Date and any value not listed here, such as Location, show the date label.
    /// </summary>
    public string SortingText => _query.PostGroupBy switch
    {
        EntityGroupBy.Alphabetic => Strings.SortByName,
        EntityGroupBy.Type => Strings.SortByType,
        EntityGroupBy.Closest => Strings.SortByDistance,
        _ => Strings.SortByDate
    };

    /// <summary>
    /// A picker sets this. When it is set and the screen is not in a selection mode, a tap passes a
    /// MapSearchModel to it instead of opening the waypoint's details.
    /// </summary>
    public Func<IReadonlyEntity, Task>? OnItemSelectedOnSelectMode { get; set; }

    /// <summary>
    /// Makes the strategy for the bundle and prepares the list; rows are selectable in the
    /// selection modes.
    /// </summary>
    public void SetParameters(Parameters parameters)
    {
        _parameters = parameters;
        // The caller's filter object is kept, not copied, and Filters is made non-null so later
        // reads of _query.HighlightsAndFilters.Filters need no null check.
        _query.HighlightsAndFilters = parameters.HighlightsAndFilters ?? new CatchStatsFilterHighlight();
        _query.HighlightsAndFilters.Filters ??= new CatchStatsFilter();
        _strategy = _strategyFactory.Create(parameters.CatchStatsStrategyBundle);

        // The context menu action is null, so the rows get no context menu command. The details
        // action goes through ItemSelectedAsync, so a row tap follows the same mode rules as
        // ItemSelectedCommand. IsExportMode is read here, which is why _parameters is assigned
        // first.
        _listComponent.Prepare(
            _query,
            _strategy,
            new IWaypointsListBuilder.ActionsBag(null, item => ExecuteProtected(() => ItemSelectedAsync(item))),
            IsExportMode,
            OnLoadingChangedAsync);

        MessageViewModelComponent.Initialize(this);
    }

    public void SetMasterToken(CancellationToken aliveToken) => _aliveToken = aliveToken;

    /// <summary>
    /// Follows waypoint changes (created, updated, deleted, imported) made anywhere in the app.
    /// </summary>
    public void EnsureInitialized()
    {
        // The handler runs on a thread pool thread, not the UI thread.
        _waypointMessageToken ??= _coreServices.Messenger.SubscribeOnThreadPoolThread<WaypointMessage>(OnWaypointMessageAsync);
    }

    public void Deinitialize()
    {
        _waypointMessageToken?.Dispose();
        _waypointMessageToken = null;
        // This cancels any reload still running. A new source is only created by the next
        // LoadAsync.
        _loadCancellationTokenSource?.Cancel();
    }

    /// <summary>
    /// Reloads the list from the first page; without the membership nothing is loaded.
    /// </summary>
    public async Task LoadAsync(bool loadBigPage = false)
    {
        // The message is hidden and the properties are raised before the membership check, so the
        // VIP overlay and buttons refresh even when nothing is loaded.
        MessageViewModelComponent.ShowMessage = false;
        await RaiseAllPropertiesChanged();

        if (ShowVIPOverlay)
        {
            return;
        }

        // The previous load is cancelled first, and the new source is linked to the lifetime
        // token, so either a newer load or the end of the screen stops this one.
        _loadCancellationTokenSource?.Cancel();
        _loadCancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(_aliveToken);

        try
        {
            await _listComponent.ReloadListAsync(loadBigPage, _loadCancellationTokenSource.Token);
        }
        catch (OperationCanceledException)
        {
            // A cancelled load returns without raising properties, because the load that replaced
            // it raises its own.
            return;
        }

        // This second raise picks up the new counts, the empty state and the labels once the rows
        // are in.
        await RaiseAllPropertiesChanged();
    }

    public void SetTargetLocation(Coordinate targetLocation) => _listComponent.SetTargetLocation(targetLocation);

    private async Task OnLoadingChangedAsync(bool isLoading)
    {
        // The list component calls this when a load starts and when it ends, and IsEmpty depends
        // on the flag, so it is raised too.
        IsLoadingListData = isLoading;
        await RaisePropertyChanged(nameof(IsEmpty));
    }

    private async Task OnWaypointMessageAsync(WaypointMessage message)
    {
        await ExecuteProtected(async () =>
        {
            // The list component applies the change (created, updated, deleted or imported), and
            // the counts and labels are then raised because they may have moved.
            await _listComponent.Update(message);
            await RaiseAllPropertiesChanged();
        });
    }

    private async Task ChangeFiltersAsync()
    {
        var parameters = new CatchFiltersViewModel.Parameters
        {
            CatchStatsStrategyBundle = _parameters.CatchStatsStrategyBundle,
            Filters = _query.HighlightsAndFilters.Filters,
            EntityType = EntityType.Waypoint,
            ViewNameForScreenTracking = "Waypoint Filters",
        };

        // The filter screen opens as a bottom sheet and starts from the current filters.
        var filters = await _coreServices.NavigationService
            .Navigate<CatchFiltersViewModel, CatchFiltersViewModel.Parameters, CatchStatsFilter>(parameters, new MvxBundle(new Dictionary<string, string>
            {
                { PresentationValueKeys.PRESENTATION_VALUE_BOTTOM_SHEET, true.ToString() },
            }));

        // Dismissed, or nothing changed: the list stays as it is.
        if (filters == null || filters.SameAs(_query.HighlightsAndFilters.Filters))
        {
            return;
        }

        // The filter object inside the shared query is replaced, so the reload fetches with the
        // new filters from the first page.
        _query.HighlightsAndFilters.Filters = filters;
        await LoadAsync();
    }

    private async Task ChangeListOrderAsync()
    {
        // The button steps to the next order and wraps around. From Date (index 0) it goes to
        // Alphabetic. From Closest (index 3), (3 + 1) % 4 = 0 gives Date. A value not in the
        // array, such as Location, has index -1, which also leads to Date.
        var index = Array.IndexOf(SortOrders, _query.PostGroupBy);
        _query.PostGroupBy = SortOrders[(index + 1) % SortOrders.Length];
        await RaisePropertyChanged(nameof(SortingText));
        await LoadAsync();
    }

    /// <summary>
    /// In the selection modes a tap toggles the row; a picker hands the waypoint to its caller;
    /// otherwise the waypoint's details open.
    /// </summary>
    private async Task ItemSelectedAsync(IListItem item)
    {
        if (IsExportMode)
        {
            // Only the selection count changed, so only the selection properties are raised.
            await _listComponent.ToogleSelectionAsync(item);
            await RaiseSelectionPropertiesChanged();
            return;
        }

        // Headers, loading rows and import rows are ignored.
        if (item is not WaypointListItem waypointItem)
        {
            return;
        }

        if (OnItemSelectedOnSelectMode != null)
        {
            await OnItemSelectedOnSelectMode(ToMapSearchModel(waypointItem.SourceItem));
            return;
        }

        await _detailsNavigationService.ShowDetailsAsync(waypointItem);
    }

    /// <summary>
    /// The waypoints open on the map screen.
    /// </summary>
    private Task ShowMapAsync() => _coreServices.NavigationService.Navigate<Maps.DiscoverMapViewModel>();

    private Task ShowVipAsync()
        => _coreServices.MembershipService.NavigateToUpgradeOverviewAsync(Feature.Waypoints, MembershipDiscoveryPlacements.VipAnglerWaypointsCard, EntityType.Waypoint);

    /// <summary>
    /// Opens the same list in export mode, where waypoints are selected for export or deletion.
    /// </summary>
    private Task ShowSelectionScreenAsync()
        => _coreServices.NavigationService.Navigate<WaypointsListViewModel, WaypointsListViewModel.Parameters, WaypointsListViewModel.Result>(new WaypointsListViewModel.Parameters
        {
            CatchStatsStrategyBundle = _parameters.CatchStatsStrategyBundle,
            EntityType = _parameters.EntityType,
            Mode = WaypointsListMode.Export,
            HighlightsAndFilters = new CatchStatsFilterHighlight { Filters = _query.HighlightsAndFilters.Filters.Clone() },
        });

    /// <summary>
    /// Shares the selected waypoints as a GPX file.
    /// </summary>
    private async Task ExportAsync()
    {
        // An empty selection shows an alert instead of exporting an empty file.
        var ids = _listComponent.SelectedItems.Select(w => w.Id).ToList();
        if (ids.Count == 0)
        {
            _coreServices.UserInteraction.LowPriorityAlert(Strings.SelectWaypointsToExport);
            return;
        }

        // The finally block hides the loading indicator even when the export or the share throws.
        _coreServices.LoadingService.ShowLoading();
        try
        {
            var gpx = await _waypointsService.ExportWaypoints(ids, _aliveToken);
            _sharingPlugin.ShareTextAsFile("waypoints.gpx", gpx, "application/gpx+xml");
        }
        finally
        {
            _coreServices.LoadingService.HideLoading();
        }
    }

    /// <summary>
    /// Saves every waypoint of the GPX files shared with the app. The rows show as being imported
    /// until the reloaded list holds them.
    /// </summary>
    private async Task ImportAsync()
    {
        // A null result from the service counts as no files. The waypoints of every file are read
        // and joined into one list.
        var files = await _fileImportService.ConsumeGpxFilesAsync(_aliveToken) ?? new List<string>();
        var waypoints = files.SelectMany(GpxWaypointsReader.Read).ToList();
        if (waypoints.Count == 0)
        {
            _coreServices.UserInteraction.LowPriorityAlert(Strings.NoWaypointsToImport, AlertLength.Long);
            return;
        }

        // Usage is tracked only when there is at least one waypoint to import.
        _usageTracker.TrackImport();
        // This is published before the save so the list can show the rows as being imported. The
        // LoadAsync after the save brings in the saved waypoints.
        _coreServices.Messenger.Publish(new WaypointMessage(this, WaypointMessageAction.ImportAdd) { Imports = waypoints });

        await _waypointsService.ImportWaypoints(waypoints, _aliveToken);
        await LoadAsync();
    }

    /// <summary>
    /// Deletes the selected waypoints after the user confirms.
    /// </summary>
    private async Task DeleteAsync()
    {
        // With nothing selected, the user is not asked to confirm and nothing happens.
        var ids = _listComponent.SelectedItems.Select(w => w.Id).ToList();
        if (ids.Count == 0)
        {
            return;
        }

        // The question includes the count, for example 5 for five selected waypoints.
        var confirmed = await _coreServices.UserInteraction.ShowConfirmCancelAsync(
            string.Format(Strings.DeleteXWaypointsQuestion, ids.Count),
            Strings.Delete,
            Strings.Cancel);
        if (!confirmed)
        {
            return;
        }

        await _waypointsService.DeleteWaypoints(ids, _aliveToken);
        // This is published only after the deletion call returns. No reload follows, so the rows
        // are removed through the message subscription.
        _coreServices.Messenger.Publish(new WaypointMessage(this, WaypointMessageAction.BatchDelete) { Ids = ids });
    }

    private async Task ToggleSelectAllAsync()
    {
        // HasSelectedAll makes the same button select all rows or clear the selection.
        if (HasSelectedAll)
        {
            await _listComponent.UnselectAll();
        }
        else
        {
            await _listComponent.SelectAll();
        }

        await RaiseSelectionPropertiesChanged();
    }

    /// <summary>
    /// The cast keeps a missing distance as null.
    /// </summary>
    private static MapSearchModel ToMapSearchModel(WaypointSummary waypoint) => new()
    {
        Id = waypoint.Id,
        Title = waypoint.Name,
        Type = EntityType.Waypoint,
        Distance = (float?)waypoint.Distance,
    };

    private async Task RaiseSelectionPropertiesChanged()
    {
        await RaisePropertyChanged(nameof(SelectedLabel));
        await RaisePropertyChanged(nameof(HasSelectedAll));
        await RaisePropertyChanged(nameof(SelectAllLabel));
    }

    /// <summary>
    /// The selection properties are raised as part of this as well.
    /// </summary>
    private async Task RaiseAllPropertiesChanged()
    {
        await RaiseSelectionPropertiesChanged();
        await RaisePropertyChanged(nameof(ShowingLabel));
        await RaisePropertyChanged(nameof(IsEmpty));
        await RaisePropertyChanged(nameof(ShowVIPOverlay));
        await RaisePropertyChanged(nameof(ShowBottomButtons));
        await RaisePropertyChanged(nameof(ShowImportButton));
        await RaisePropertyChanged(nameof(HasFiltersApplied));
        await RaisePropertyChanged(nameof(SortingText));
    }

    /// <summary>
    /// Which entity's waypoints are listed and how: the strategy bundle, the listed entity type,
    /// the screen mode and the starting filters and highlights.
    /// </summary>
    public class Parameters
    {
        /// <summary>
        /// The strategy factory uses this in SetParameters. The selection screen and the filter
        /// screen also receive it.
        /// </summary>
        public ICatchStatsStrategyBundle CatchStatsStrategyBundle { get; set; }

        /// <summary>
        /// The default lists waypoints themselves.
        /// </summary>
        public EntityType EntityType { get; set; } = EntityType.Waypoint;

        /// <summary>
        /// The default View mode shows the import button and opens details on a tap.
        /// </summary>
        public WaypointsListMode Mode { get; set; } = WaypointsListMode.View;

        /// <summary>
        /// When this is null, SetParameters replaces it with an empty highlight that has empty
        /// filters.
        /// </summary>
        public CatchStatsFilterHighlight HighlightsAndFilters { get; set; }
    }
}
