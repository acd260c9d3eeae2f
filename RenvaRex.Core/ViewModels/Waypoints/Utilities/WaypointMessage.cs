using RenvaRex.Core.Models.Waypoints;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.Waypoints.Utilities;

/// <summary>
/// Announces a change to the user's waypoints. Which members are filled depends on Action: Ids
/// for deletions, Waypoint for a creation or update, Imports for an import.
/// </summary>
public class WaypointMessage : MvxMessage
{
    public WaypointMessageAction Action { get; }
    public IReadOnlyList<string> Ids { get; set; } = Array.Empty<string>();
    public WaypointSummary Waypoint { get; set; }
    public IReadOnlyList<WaypointPostPayload> Imports { get; set; }

    public WaypointMessage(object sender, WaypointMessageAction action) : base(sender)
    {
        Action = action;
    }
}
