using RenvaRex.Core.Lists.Items.Galleries;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Services.CatchFilters;
using RenvaRex.Core.Services.DataProvider.Requests;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Galleries.Components;
using RenvaRex.Core.ViewModels.Waypoints.Utilities;

namespace RenvaRex.Core.ViewModels.CatchStats.Strategies;

/// <summary>
/// Where catch statistics come from (an entity, a region...): loads the overview, the paged
/// stats, the filter options and the waypoints, and supplies the texts that differ per source.
/// </summary>
public interface ICatchStatsStrategy
{
    string BundleId { get; }
    string EntityTypeName { get; }
    string WaterNavigationSource { get; }

    string SpeciesFilterHeader { get; }
    string WatersFilterHeader { get; }
    string GearFilterHeader { get; }
    string TechniquesFilterHeader { get; }

    /// <summary>
    /// A format taking the All/Less word first and the entity name second.
    /// </summary>
    string FilterToggleAllTemplate { get; }

    bool CanLoadData();

    Task<CatchStatsOverview> GetStatsOverview(CatchStatsDimension dimension, CatchStatsFilter filters, CancellationToken cancellationToken);

    Task<CatchStatsCount> GetPostCount(CatchStatsFilterHighlight highlightsAndFilters, CancellationToken cancellationToken);

    /// <summary>
    /// Paged: a null pagination token in the result marks the last page.
    /// </summary>
    Task<(IReadOnlyList<CatchStatsModel> stats, string paginationToken)> GetStats(
        string paginationToken,
        CatchStatsDimension dimension,
        CatchStatsOrderBy orderBy,
        CatchStatsFilterHighlight highlightsAndFilters,
        CancellationToken cancellationToken);

    Task<FieldFilterOptions> GetFilterOptions(FilterOptionFlags flags, CancellationToken cancellationToken);

    /// <summary>
    /// Paged like GetStats; the total count comes with every page.
    /// </summary>
    Task<(IReadOnlyList<WaypointSummary> items, string paginationToken, int? totalCount)> GetWaypoints(
        EntityGroupBy groupBy,
        CatchStatsFilterHighlight highlightsAndFilters,
        string paginationToken,
        int? pageSize,
        Coordinate targetLocation,
        CancellationToken cancellationToken);

    /// <summary>
    /// Paged like GetStats: the entity's posts of the bundle's type, for its gallery.
    /// </summary>
    Task<(IReadOnlyList<PostGalleryModel> posts, string paginationToken)> GetPosts(
        EntityGroupBy groupBy,
        CatchStatsFilterHighlight highlightsAndFilters,
        string paginationToken,
        int pageSize,
        CancellationToken cancellationToken);

    /// <summary>
    /// The message shown when the overview has no catches; the callbacks change the filters and
    /// add a catch.
    /// </summary>
    ActionMessageModel GetEmptyStatsOverviewMessage(bool hasFiltersApplied, Func<Task> changeFilters, Func<Task> addCatch);
}
