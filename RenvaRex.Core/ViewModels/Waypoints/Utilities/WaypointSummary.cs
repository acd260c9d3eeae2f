using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;

namespace RenvaRex.Core.ViewModels.Waypoints.Utilities;

/// <summary>
/// A saved waypoint as listed. Dates are epoch seconds; UpdateDate is compared with the start of an
/// import to tell freshly imported waypoints apart. Distance (meters) is measured from the location
/// the list was asked for, null when none was given.
/// </summary>
public class WaypointSummary
{
    public string Id { get; set; }
    public string Name { get; set; }
    public WaypointType WaypointType { get; set; }
    public Coordinate Location { get; set; }
    public string LocationName { get; set; }
    public double? Distance { get; set; }
    public bool IsPrivate { get; set; }
    public long CreateDate { get; set; }
    public long? UpdateDate { get; set; }
}
