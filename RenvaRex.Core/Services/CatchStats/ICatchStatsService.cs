/*
 * Contract for catch statistics, with each query offered twice: once scoped to an entity by type
 * and id, and once to a map region. Overviews and stats take a dimension while counts do not, and
 * stats lists come back in pages.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Models.Maps;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.CatchStats;

public interface ICatchStatsService
{
    /// <summary>
    /// Summary for one entity along the chosen dimension, narrowed by the filters.
    /// </summary>
    Task<CatchStatsOverview> GetOverview(
        EntityType entityType,
        string entityId,
        CatchStatsDimension statsDimension,
        CatchStatsFilter filters,
        CancellationToken cancellationToken);

    Task<CatchStatsOverview> GetRegionOverview(
        MapRegion mapRegion,
        CatchStatsDimension dimension,
        CatchStatsFilter filters,
        CancellationToken cancellationToken);

    /// <summary>
    /// The entity's post count under the filters; like the region variant it takes no dimension.
    /// </summary>
    Task<CatchStatsCount> GetPostCount(
        EntityType entityType,
        string entityId,
        CatchStatsFilter filters,
        CancellationToken cancellationToken);

    /// <summary>
    /// Region counterpart of GetPostCount; the map region takes the place of the entity type and
    /// id.
    /// </summary>
    Task<CatchStatsCount> GetRegionPostCount(
        MapRegion mapRegion,
        CatchStatsFilter filters,
        CancellationToken cancellationToken);

    /// <summary>
    /// Returns one page of stats with a token for requesting the following page; order, filters and
    /// highlights shape what the page holds.
    /// </summary>
    Task<(IReadOnlyList<CatchStatsModel> stats, string paginationToken)> GetStats(
        EntityType entityType,
        string entityId,
        int numberOfItems,
        string paginationToken,
        CatchStatsDimension statsDimension,
        CatchStatsOrderBy orderBy,
        CatchStatsFilter filters,
        CatchStatsHighlights highlights,
        CancellationToken cancellationToken);

    /// <summary>
    /// Same paging contract as GetStats, scoped to a map region instead of an entity.
    /// </summary>
    Task<(IReadOnlyList<CatchStatsModel> stats, string paginationToken)> GetRegionStats(
        MapRegion mapRegion,
        int numberOfItems,
        string paginationToken,
        CatchStatsDimension statsDimension,
        CatchStatsOrderBy orderBy,
        CatchStatsFilter filters,
        CatchStatsHighlights highlights,
        CancellationToken cancellationToken);

}
