using RenvaRex.Core.Enums;
using RenvaRex.Core.Services.DataProvider.Requests;

namespace RenvaRex.Core.Services.CatchFilters;

/// <summary>
/// Filter values: those available to the user's own waypoints, or to an entity's posts.
/// </summary>
public interface ICatchFiltersService
{
    Task<FieldFilterOptions> GetWaypointsFilterOptions(FilterOptionFlags flags, CancellationToken cancellationToken);

    /// <summary>
    /// Filter values available to an entity's posts of one type (e.g. a group's catches).
    /// </summary>
    Task<FieldFilterOptions> GetFilterOptions(EntityType entityType, string entityId, EntityType dataEntityType, FilterOptionFlags flags, CancellationToken cancellationToken);
}
