using System.Globalization;
using System.Net;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Models.Waypoints;
using RenvaRex.Core.ViewModels.Galleries.Components;
using RenvaRex.Core.ViewModels.Waypoints.Utilities;

namespace RenvaRex.Core.Services.Waypoints;

/// <summary>
/// Client for the signed-in user's waypoint endpoints. The list is asked for with the grouping as
/// its sort, the filters and the location distances are measured from, as query parameters.
/// </summary>
public class WaypointsService : ApiService, IWaypointsService
{
    /// <summary>
    /// Page size used when the caller gives none.
    /// </summary>
    public const int DEFAULT_PAGE_SIZE = 20;

    public WaypointsService(
        INetworking networking,
        IRestService restService,
        IJsonService jsonService) : base(networking, restService, jsonService)
    {
    }

    public async Task<(IReadOnlyList<WaypointSummary> items, string paginationToken, int? totalCount)> GetWaypoints(
        EntityGroupBy groupBy,
        CatchStatsFilter filters,
        string paginationToken,
        int? pageSize,
        Coordinate targetLocation,
        CancellationToken cancellationToken)
    {
        var parameters = new List<string> { $"sort={groupBy}" };
        if (targetLocation != null)
        {
            parameters.Add($"latitude={targetLocation.Latitude.ToString(CultureInfo.InvariantCulture)}");
            parameters.Add($"longitude={targetLocation.Longitude.ToString(CultureInfo.InvariantCulture)}");
        }

        parameters.AddRange(FilterParameters(filters));

        var (page, token) = await GetPaginatedData<WaypointsPage>(
            "waypoints?" + string.Join("&", parameters),
            pageSize ?? DEFAULT_PAGE_SIZE,
            paginationToken,
            cancellationToken);

        return ((IReadOnlyList<WaypointSummary>)page?.Items ?? Array.Empty<WaypointSummary>(), string.IsNullOrEmpty(token) ? null : token, page?.TotalCount);
    }

    public Task DeleteWaypoints(IReadOnlyList<string> ids, CancellationToken cancellationToken)
        => PostData<object, object>("waypoints/delete", new { ids }, cancellationToken);

    public Task ImportWaypoints(IReadOnlyList<WaypointPostPayload> waypoints, CancellationToken cancellationToken)
        => PostData<object, object>("waypoints/import", new { waypoints }, cancellationToken);

    public Task<string> ExportWaypoints(IReadOnlyList<string> ids, CancellationToken cancellationToken)
        => PostData<string, object>("waypoints/export", new { ids }, cancellationToken);

    /// <summary>
    /// Each chosen value of a filter as its own parameter, e.g. "waypointTypes=2&amp;waypointTypes=4";
    /// custom days as epoch seconds.
    /// </summary>
    private static IEnumerable<string> FilterParameters(CatchStatsFilter filters)
    {
        if (filters == null)
        {
            yield break;
        }

        IEnumerable<string> each(string name, IEnumerable<string> values)
            => (values ?? Enumerable.Empty<string>()).Select(v => $"{name}={WebUtility.UrlEncode(v)}");

        foreach (var p in each("fishSpeciesIds", filters.FishSpeciesIds)
                     .Concat(each("bodyOfWaterIds", filters.BodyOfWaterIds))
                     .Concat(each("waypointTypes", filters.WaypointTypes))
                     .Concat(each("years", filters.Years))
                     .Concat(each("months", filters.Months)))
        {
            yield return p;
        }

        if (filters.DayFrom is DateTime from)
        {
            yield return $"dayFrom={new DateTimeOffset(DateTime.SpecifyKind(from, DateTimeKind.Utc)).ToUnixTimeSeconds()}";
        }

        if (filters.DayTo is DateTime to)
        {
            yield return $"dayTo={new DateTimeOffset(DateTime.SpecifyKind(to, DateTimeKind.Utc)).ToUnixTimeSeconds()}";
        }
    }

    /// <summary>
    /// One page of the list as the server sends it: the waypoints and how many match in all.
    /// </summary>
    private class WaypointsPage
    {
        public List<WaypointSummary> Items { get; set; }
        public int? TotalCount { get; set; }
    }
}
