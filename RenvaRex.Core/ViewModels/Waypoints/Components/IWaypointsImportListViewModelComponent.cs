/*
 * Contract for a selectable list of waypoint payloads awaiting import. Prepare supplies the
 * payloads and an info callback. Search takes a term with a cancellation token, and selections
 * feed SelectedItems and SelectedCount.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Waypoints;

namespace RenvaRex.Core.ViewModels.Waypoints.Components;

public interface IWaypointsImportListViewModelComponent
{
    string SearchTerm { get; }
    bool HasSelectedAll { get; }
    int SelectedCount { get; }
    IEnumerable<WaypointPostPayload> SelectedItems { get; }
    FAObservableCollection<IListItem> Items { get; }

    void Prepare(Func<IListItem, Task> infoCommand, IEnumerable<WaypointPostPayload> models);

    Task Search(string term, CancellationToken masterToken);

    Task ToogleSelectionAsync(IListItem item);

    /// <summary>
    /// Unlike ToogleSelectionAsync, this takes no item argument.
    /// </summary>
    Task ToggleSelectionAllFiltered();
}
