/*
 * Contract for the map discovery panel. It exposes tabs, an observable Items collection, an
 * empty-state message, and flags for loading, area size, VIP cards and filters. It also offers
 * commands for tabs, display mode, paging, list mode, sorting, filters and zoom. Show and
 * ShowDebounced take the visible MapRegion, the MapDataSettings and a DisplayMode with a
 * cancellation token. Hide, ViewDestroy and SetMasterToken manage the panel's lifetime.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Maps.Data;
using Microsoft.Maui.Storage;
using MvvmCross.Commands;
using MvvmCross.Localization;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Plugin.Visibility;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace RenvaRex.Core.ViewModels.Maps.Components;

public interface IDiscoveryViewModelComponent
{
    /// <summary>
    /// Optional callback taking two DisplayMode values. It is nullable, so invoking it unset would
    /// throw and callers need a null check.
    /// </summary>
    Action<DisplayMode, DisplayMode>? OnDisplayModeChanged { get; set; }
    Action? OnZoomInToDiscoveryLevel { get; set; }
    FAObservableCollection<IListItem> Items { get; }
    IMessageViewModelComponent EmptyMessageViewModelComponent { get; }
    IEnumerable<DiscoveryTabItemViewModel> Tabs { get; }
    DisplayMode DisplayMode { get; }
    bool IsCountsLoading { get; }
    bool IsAreaSizeTooBig { get; }
    bool ShowVipCard { get; }
    bool ShowVipBanner { get; }
    bool ShowVipBadge { get; }
    bool IsVisible { get;}
    DiscoveryListModes DiscoveryListMode { get; }
    bool ShowListModeSelector { get; }
    string SortingText { get; }
    bool ShowActiveFilterBadge { get;}
    bool ShowFilters { get; }
    IMvxAsyncCommand<int> TabSelectedCommand { get; }
    IMvxCommand NavigateToUpgradeOverviewCommand { get; }
    IMvxAsyncCommand<DisplayMode> DisplayModeChangedCommand { get; }
    IMvxCommand PaginateCommand { get; }
    IMvxAsyncCommand<DiscoveryListModes> ListModeChangedCommand { get; }
    IMvxAsyncCommand EditSortCommand { get; }
    IMvxAsyncCommand EditFiltersCommand { get; }
    IMvxAsyncCommand ZoomInCommand { get; }
    Task Show(MapRegion mapRegion, MapDataSettings mapDataSettings, DisplayMode displayMode, CancellationToken cancellationToken);
    /// <summary>
    /// Takes the same four arguments as Show.
    /// </summary>
    Task ShowDebounced(MapRegion currentMapRegion, MapDataSettings mapDataSettings, DisplayMode displayMode, CancellationToken cancellationToken);
    void Hide();
    void ViewDestroy();
    /// <summary>
    /// Takes a CancellationToken separate from the one passed to Show.
    /// </summary>
    void SetMasterToken(CancellationToken cancellationToken);
    void SetTargetLocation(Coordinate coordinate);
}
