using RenvaRex.Core.Enums;

namespace RenvaRex.Core.ViewModels.CatchStats.Strategies;

/// <summary>
/// Catch stats of one entity (a user, group, page, water or species): which entity, and which
/// kind of data (catches, waypoints...) the stats are about, catches unless named. The Id names that
/// combination.
/// </summary>
public class CatchStatsEntityStrategyBundle : ICatchStatsStrategyBundle
{
    public EntityType DataEntityType { get; set; } = EntityType.Catch;

    public EntityType ParentEntityType { get; set; }

    public string EntityId { get; set; }

    public string EntityName { get; set; }

    public string Id => $"{ParentEntityType}:{EntityId}:{DataEntityType}";
}
