using RenvaRex.Core.Enums;
using RenvaRex.Core.Services;

namespace RenvaRex.Core.ViewModels.Waypoints.Utilities;

/// <summary>
/// Announces that the waypoint kinds the user has changed: which kinds appeared and which went
/// away. IsFirstLoad is set when there were none before.
/// </summary>
public class WaypointTypeChangedMessage : FAMvxMessageAsync
{
    public bool IsFirstLoad { get; }
    public IReadOnlyList<EntityType> AddedTypes { get; }
    public IReadOnlyList<EntityType> RemovedTypes { get; }

    public WaypointTypeChangedMessage(object sender, bool isFirstLoad, IReadOnlyList<EntityType> addedTypes, IReadOnlyList<EntityType> removedTypes)
        : base(sender)
    {
        IsFirstLoad = isFirstLoad;
        AddedTypes = addedTypes;
        RemovedTypes = removedTypes;
    }
}
