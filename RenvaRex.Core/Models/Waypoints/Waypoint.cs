namespace RenvaRex.Core.Models.Waypoints;

/// <summary>
/// A saved waypoint, as the waypoint detail screen shows it.
/// </summary>
public class Waypoint
{
}
