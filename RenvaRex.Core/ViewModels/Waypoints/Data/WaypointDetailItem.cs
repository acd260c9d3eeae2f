namespace RenvaRex.Core.ViewModels.Waypoints.Data;

/// <summary>
/// What the waypoint detail screen binds to, built by IWaypointDetailBuilder.
/// </summary>
public class WaypointDetailItem
{
}
