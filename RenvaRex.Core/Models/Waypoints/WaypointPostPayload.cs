using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Models.Waypoints;

/// <summary>
/// A waypoint read from an import, in the form it is posted to the server. Id is given by the app,
/// so the saved waypoint can be matched with its import row. CreateDate is epoch seconds, null when
/// the file has no time for it.
/// </summary>
public class WaypointPostPayload
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Notes { get; set; }
    public WaypointType WaypointType { get; set; } = WaypointType.Marker;
    public double Latitude { get; set; }
    public double Longitude { get; set; }
    public long? CreateDate { get; set; }
}
