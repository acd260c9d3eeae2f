/*
 * Kinds of waypoint change: single create, update or delete, batch delete, import additions and
 * batch completion.
 */
namespace RenvaRex.Core.ViewModels.Waypoints.Utilities;

public enum WaypointMessageAction
{
    Created,
    Updated,
    Deleted,
    BatchDelete,
    ImportAdd,
    BatchCompleted
}
