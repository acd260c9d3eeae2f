/*
 * The factory is built once with the services and hands those same instances to each strategy it
 * makes; Create builds a new strategy on every call, so strategies for different bundles share
 * nothing but these services.
 */
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.CatchFilters;
using RenvaRex.Core.Services.CatchStats;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Services.Waypoints;

namespace RenvaRex.Core.ViewModels.CatchStats.Strategies;

/// <summary>
/// Makes the strategy for a bundle: an entity bundle gets the entity strategy.
/// </summary>
public class CatchStatsStrategyFactory : ICatchStatsStrategyFactory
{
    /// <summary>
    /// These services are held only to pass into each new strategy.
    /// </summary>
    private readonly ICatchStatsService _catchStatsService;
    private readonly ICatchFiltersService _catchFiltersService;
    private readonly IWaypointsService _waypointsService;
    private readonly IEntityCatchesService _entityCatchesService;
    private readonly IMembershipLevelService _membershipService;
    private readonly IPreferences _preferences;

    public CatchStatsStrategyFactory(
        ICatchStatsService catchStatsService,
        ICatchFiltersService catchFiltersService,
        IWaypointsService waypointsService,
        IEntityCatchesService entityCatchesService,
        IMembershipLevelService membershipService,
        IPreferences preferences)
    {
        _catchStatsService = catchStatsService;
        _catchFiltersService = catchFiltersService;
        _waypointsService = waypointsService;
        _entityCatchesService = entityCatchesService;
        _membershipService = membershipService;
        _preferences = preferences;
    }

    /// <summary>
    /// Any other bundle type, null included, throws NotSupportedException naming the type or saying
    /// the bundle is null, so a new bundle type needs its own case here.
    /// </summary>
    public ICatchStatsStrategy Create(ICatchStatsStrategyBundle bundle) => bundle switch
    {
        CatchStatsEntityStrategyBundle entityBundle => new CatchStatsEntityStrategy(
            entityBundle,
            _catchStatsService,
            _catchFiltersService,
            _waypointsService,
            _entityCatchesService,
            _membershipService,
            _preferences),
        _ => throw new NotSupportedException($"No catch stats strategy for {bundle?.GetType().Name ?? "a null bundle"}.")
    };
}
