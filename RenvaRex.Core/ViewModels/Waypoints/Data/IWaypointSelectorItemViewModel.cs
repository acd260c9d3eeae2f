namespace RenvaRex.Core.ViewModels.Waypoints.Data;

/// <summary>
/// An entry of the waypoint type selector: either a type or the show-more toggle.
/// </summary>
public interface IWaypointSelectorItemViewModel
{
}
