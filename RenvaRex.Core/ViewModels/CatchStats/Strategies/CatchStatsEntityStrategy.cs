using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Items.Galleries;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.CatchFilters;
using RenvaRex.Core.Services.CatchStats;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Services.DataProvider.Requests;
using RenvaRex.Core.Services.Waypoints;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Galleries.Components;
using RenvaRex.Core.ViewModels.Waypoints.Utilities;

namespace RenvaRex.Core.ViewModels.CatchStats.Strategies;

/// <summary>
/// Catch stats of one entity (an angler, group, page, water or species): the overview, the paged
/// stats and the post count come from the catch stats service for that entity, the filter options
/// from the filters service, the waypoints from the user's own waypoints, and the gallery posts
/// from those waypoints or the entity's catches.
/// </summary>
public class CatchStatsEntityStrategy : ICatchStatsStrategy
{
    /// <summary>
    /// Entries asked for per page of stats.
    /// </summary>
    public const int PAGE_SIZE = 20;

    private readonly CatchStatsEntityStrategyBundle _bundle;
    private readonly ICatchStatsService _catchStatsService;
    private readonly ICatchFiltersService _catchFiltersService;
    private readonly IWaypointsService _waypointsService;
    private readonly IEntityCatchesService _entityCatchesService;
    private readonly IMembershipLevelService _membershipService;
    private readonly IPreferences _preferences;

    public CatchStatsEntityStrategy(
        CatchStatsEntityStrategyBundle bundle,
        ICatchStatsService catchStatsService,
        ICatchFiltersService catchFiltersService,
        IWaypointsService waypointsService,
        IEntityCatchesService entityCatchesService,
        IMembershipLevelService membershipService,
        IPreferences preferences)
    {
        _bundle = bundle;
        _catchStatsService = catchStatsService;
        _catchFiltersService = catchFiltersService;
        _waypointsService = waypointsService;
        _entityCatchesService = entityCatchesService;
        _membershipService = membershipService;
        _preferences = preferences;
    }

    public string BundleId => _bundle.Id;

    public string EntityTypeName => _bundle.ParentEntityType.Singularize();

    public string WaterNavigationSource => _bundle.ParentEntityType switch
    {
        EntityType.User => NavigationSources.ANGLER_INTEL_WATERS,
        EntityType.BodyOfWater => NavigationSources.WATER_INTEL_WATERS,
        _ => NavigationSources.FISHING_INTEL_WATERS
    };

    public string SpeciesFilterHeader => Strings.FishSpecies;
    public string WatersFilterHeader => Strings.Waters;
    public string GearFilterHeader => Strings.Gear;
    public string TechniquesFilterHeader => Strings.MethodsUsed;

    /// <summary>
    /// "All Fish Species" / "Less Fish Species".
    /// </summary>
    public string FilterToggleAllTemplate => "{0} {1}";

    private bool IsOwnEntity => _bundle.ParentEntityType == EntityType.User
        && string.Equals(_bundle.EntityId, _preferences.UserId, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Nothing can be loaded without the entity's id.
    /// </summary>
    public bool CanLoadData() => !string.IsNullOrEmpty(_bundle.EntityId);

    public Task<CatchStatsOverview> GetStatsOverview(CatchStatsDimension dimension, CatchStatsFilter filters, CancellationToken cancellationToken)
        => _catchStatsService.GetOverview(_bundle.ParentEntityType, _bundle.EntityId, dimension, filters, cancellationToken);

    public Task<CatchStatsCount> GetPostCount(CatchStatsFilterHighlight highlightsAndFilters, CancellationToken cancellationToken)
        => _catchStatsService.GetPostCount(_bundle.ParentEntityType, _bundle.EntityId, highlightsAndFilters.Filters, cancellationToken);

    public Task<(IReadOnlyList<CatchStatsModel> stats, string paginationToken)> GetStats(
        string paginationToken,
        CatchStatsDimension dimension,
        CatchStatsOrderBy orderBy,
        CatchStatsFilterHighlight highlightsAndFilters,
        CancellationToken cancellationToken)
        => _catchStatsService.GetStats(
            _bundle.ParentEntityType,
            _bundle.EntityId,
            PAGE_SIZE,
            paginationToken,
            dimension,
            orderBy,
            highlightsAndFilters.Filters,
            highlightsAndFilters.Highlights,
            cancellationToken);

    /// <summary>
    /// The user's own waypoints have their own filter values; anything else asks for the entity's
    /// posts of the bundle's type.
    /// </summary>
    public Task<FieldFilterOptions> GetFilterOptions(FilterOptionFlags flags, CancellationToken cancellationToken)
        => _bundle.DataEntityType == EntityType.Waypoint && IsOwnEntity
            ? _catchFiltersService.GetWaypointsFilterOptions(flags, cancellationToken)
            : _catchFiltersService.GetFilterOptions(_bundle.ParentEntityType, _bundle.EntityId, _bundle.DataEntityType, flags, cancellationToken);

    /// <summary>
    /// Waypoints are private: only the signed-in user's own ones are listed, anyone else's list is
    /// empty.
    /// </summary>
    public async Task<(IReadOnlyList<WaypointSummary> items, string paginationToken, int? totalCount)> GetWaypoints(
        EntityGroupBy groupBy,
        CatchStatsFilterHighlight highlightsAndFilters,
        string paginationToken,
        int? pageSize,
        Coordinate targetLocation,
        CancellationToken cancellationToken)
    {
        if (!IsOwnEntity)
        {
            return (Array.Empty<WaypointSummary>(), null, 0);
        }

        return await _waypointsService.GetWaypoints(groupBy, highlightsAndFilters.Filters, paginationToken, pageSize, targetLocation, cancellationToken);
    }

    /// <summary>
    /// Waypoints come from GetWaypoints, for members with the waypoints feature only; catches are the entity's most recent ones, which only a
    /// water or a species lists (no filters or grouping). Any other type is one empty page.
    /// </summary>
    public async Task<(IReadOnlyList<PostGalleryModel> posts, string paginationToken)> GetPosts(
        EntityGroupBy groupBy,
        CatchStatsFilterHighlight highlightsAndFilters,
        string paginationToken,
        int pageSize,
        CancellationToken cancellationToken)
    {
        switch (_bundle.DataEntityType)
        {
            case EntityType.Waypoint when _membershipService.IsEnabled(Feature.Waypoints):
                var (waypoints, waypointsToken, _) = await GetWaypoints(groupBy, highlightsAndFilters, paginationToken, pageSize, null, cancellationToken);
                return (waypoints.Select(w => new PostGalleryModel
                {
                    Id = w.Id,
                    Type = EntityType.Waypoint,
                    Name = w.Name,
                    Date = w.CreateDate,
                    LocationName = w.LocationName,
                }).ToList(), waypointsToken);

            case EntityType.Catch:
                var (catches, catchesToken) = await _entityCatchesService.GetMostRecentCatchesAsync(_bundle.EntityId, _bundle.ParentEntityType, pageSize, paginationToken, cancellationToken);
                return ((catches ?? new List<Models.Catches.CatchSummaryModel>()).Select(c => new PostGalleryModel
                {
                    Id = c.Id,
                    Type = EntityType.Catch,
                    Photo = c.Media?.FirstOrDefault(),
                    Date = c.UpdateDate,
                }).ToList(), catchesToken);

            default:
                return (Array.Empty<PostGalleryModel>(), null);
        }
    }

    /// <summary>
    /// With filters the message offers to change them. Without, the user's own stats offer to add
    /// a catch, and anyone else's only say that there are no catches.
    /// </summary>
    public ActionMessageModel GetEmptyStatsOverviewMessage(bool hasFiltersApplied, Func<Task> changeFilters, Func<Task> addCatch)
    {
        var message = new ActionMessageModel
        {
            Title = Strings.NoDataAvailable,
            ImageName = "stats_icon",
            ImageSize = AMVImageSize.Large,
            ImageStyle = ImageStyle.Square,
            Mode = BootInlineMode.Message,
        };

        if (hasFiltersApplied)
        {
            message.Text = Strings.NoDataAvailableRemoveSomeFilters;
            message.MainActionText = Strings.UpdateFilters;
            message.MainActionCommand = new FAMvxAsyncCommand(changeFilters);
        }
        else if (IsOwnEntity)
        {
            message.Title = Strings.ThisAnglerDoesntHaveAnyCatches;
            message.Text = Strings.StartTrackingYourData;
            message.MainActionText = Strings.AddACatch;
            message.MainActionCommand = new FAMvxAsyncCommand(addCatch);
        }
        else
        {
            message.Text = _bundle.ParentEntityType == EntityType.Group
                ? Strings.ThisGroupDoesntHaveAnyCatches
                : Strings.ThisAnglerDoesntHaveAnyCatches;
        }

        return message;
    }
}
