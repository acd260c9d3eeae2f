/*
 * Contract for the waypoint list. Prepare supplies query parameters, a catch-stats strategy, item
 * actions, a selectable flag and a loading callback. The list can then be reloaded, paged, loaded
 * to its end or updated from a WaypointMessage, while it also tracks selection, counts and pending
 * imports.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Galleries;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using RenvaRex.Core.ViewModels.Waypoints.Data;
using RenvaRex.Core.ViewModels.Waypoints.Utilities;

namespace RenvaRex.Core.ViewModels.Waypoints.Components;

public interface IWaypointsListViewModelComponent
{
    int PendingImportCount { get; }
    bool IsEmpty { get; }
    int SelectedCount { get; }
    int TotalCount { get; }
    IEnumerable<WaypointSummary> SelectedItems { get; }
    FAObservableCollection<IListItem> Items { get; }

    void Prepare(Galleries.Components.IQueryParametersViewModelComponent.QueryParameters query, ICatchStatsStrategy strategy, IWaypointsListBuilder.ActionsBag actionsBag, bool isSelectable, Func<bool, Task> loadingChangedCallback);

    /// <summary>
    /// masterToken lets the caller cancel a reload, and loadBigPage is a flag passed through to the
    /// implementation.
    /// </summary>
    Task ReloadListAsync(bool loadBigPage, CancellationToken masterToken);

    Task LoadToEndAsync();

    Task PageListAsync();

    Task Update(WaypointMessage message);

    Task ToogleSelectionAsync(IListItem item);

    Task SelectAll();

    Task UnselectAll();

    void SetTargetLocation(Coordinate targetLocation);

    Task ClearImportList();
}
