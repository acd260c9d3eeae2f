/*
 * Contract that builds a WaypointDetailItem from a Waypoint. MapType.Standard is used when no map
 * type is passed.
 */
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Models.Waypoints;

namespace RenvaRex.Core.ViewModels.Waypoints.Data;

public interface IWaypointDetailBuilder
{
    WaypointDetailItem CreateDetails(Waypoint model, MapType mapType = MapType.Standard);
}
