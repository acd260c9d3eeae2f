using RenvaRex.Core.Enums;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Services.DataProvider.Requests;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.Services.CatchFilters;

/// <summary>
/// REST calls for the values catch filters can take. The flags go as their number in "fields",
/// so one call fills several lists.
/// </summary>
public class CatchFiltersService : BaseRestApiService, ICatchFiltersService
{
    public CatchFiltersService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
        : base(networking, restApiService, jsonService)
    {
    }

    public async Task<FieldFilterOptions> GetWaypointsFilterOptions(FilterOptionFlags flags, CancellationToken cancellationToken)
    {
        var url = $"{HttpConstants.FA_GENERAL_API_URL}api/waypoints/filteroptions?fields={(int)flags}";
        var (options, _) = await _restApiService.Get<FieldFilterOptions>(url, null, true, cancellationToken);

        return options;
    }

    /// <summary>
    /// e.g. a group's catches: api/groups/{id}/catches/filteroptions.
    /// </summary>
    public async Task<FieldFilterOptions> GetFilterOptions(EntityType entityType, string entityId, EntityType dataEntityType, FilterOptionFlags flags, CancellationToken cancellationToken)
    {
        var url = $"{HttpConstants.FA_GENERAL_API_URL}api/{entityType.ToPluralRouteString()}/{entityId}/{dataEntityType.ToPluralRouteString()}/filteroptions?fields={(int)flags}";
        var (options, _) = await _restApiService.Get<FieldFilterOptions>(url, null, true, cancellationToken);

        return options;
    }
}
