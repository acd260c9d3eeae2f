using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Waypoints;
using RenvaRex.Core.ViewModels.Galleries.Components;
using RenvaRex.Core.ViewModels.Waypoints.Utilities;

namespace RenvaRex.Core.ViewModels.Waypoints.Components;

/// <summary>
/// Builds the rows of the waypoint lists: saved waypoints (grouped with headers) and imports.
/// </summary>
public interface IWaypointsListBuilder
{
    /// <summary>
    /// A row for a waypoint being imported.
    /// </summary>
    IListItem Build(WaypointPostPayload item, ActionsBag actionsBag);

    /// <summary>
    /// A row for a saved waypoint.
    /// </summary>
    IListItem Build(WaypointSummary item, bool isSelectable, ActionsBag actionsBag);

    /// <summary>
    /// The rows for a page of saved waypoints, with a header where the group changes from the one
    /// the state remembers; isSelected tells whether new rows start selected.
    /// </summary>
    IEnumerable<IListItem> BuildSortableList(IEnumerable<WaypointSummary> items, bool isSelectable, Func<bool> isSelected, IStateWithHeader state, EntityGroupBy groupBy, ActionsBag actionsBag);

    /// <summary>
    /// The rows for waypoints that are being imported.
    /// </summary>
    IEnumerable<IListItem> BuildImportsList(IEnumerable<WaypointPostPayload> imports);

    /// <summary>
    /// The actions a row's commands call with the row; a null action leaves that command unset.
    /// </summary>
    public class ActionsBag
    {
        public ActionsBag(Func<IListItem, Task> showContextMenu, Func<IListItem, Task> showDetails)
        {
            ShowContextMenu = showContextMenu;
            ShowDetails = showDetails;
        }

        public Func<IListItem, Task> ShowContextMenu { get; }

        public Func<IListItem, Task> ShowDetails { get; }
    }
}
