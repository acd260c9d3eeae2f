using RenvaRex.Core.Models;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Models.Waypoints;
using RenvaRex.Core.ViewModels.Galleries.Components;
using RenvaRex.Core.ViewModels.Waypoints.Utilities;

namespace RenvaRex.Core.Services.Waypoints;

/// <summary>
/// The signed-in user's saved waypoints: listing, deleting, importing and exporting them.
/// </summary>
public interface IWaypointsService
{
    /// <summary>
    /// One page of waypoints matching the filters, sorted for the grouping; targetLocation (may be
    /// null) is what distances are measured from. A null pagination token in the result marks the
    /// last page; the total count comes with every page.
    /// </summary>
    Task<(IReadOnlyList<WaypointSummary> items, string paginationToken, int? totalCount)> GetWaypoints(
        EntityGroupBy groupBy,
        CatchStatsFilter filters,
        string paginationToken,
        int? pageSize,
        Coordinate targetLocation,
        CancellationToken cancellationToken);

    Task DeleteWaypoints(IReadOnlyList<string> ids, CancellationToken cancellationToken);

    /// <summary>
    /// Saves the waypoints read from an import file.
    /// </summary>
    Task ImportWaypoints(IReadOnlyList<WaypointPostPayload> waypoints, CancellationToken cancellationToken);

    /// <summary>
    /// The waypoints as the text of a GPX file.
    /// </summary>
    Task<string> ExportWaypoints(IReadOnlyList<string> ids, CancellationToken cancellationToken);
}
