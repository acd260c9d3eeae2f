/*
 * Selector item for a single waypoint type, exposing its name, photo and selection flag.
 */
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.ViewModels.Waypoints.Data;

public interface IWaypointSelectorItemTypeViewModel : IWaypointSelectorItemViewModel
{
    string Name { get; }
    Media Photo { get; }
    bool IsSelected { get; }
}
