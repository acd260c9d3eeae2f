/*
 * Requests waypoint creation on a map and reports whether a map context is present.
 */
namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface IWaypointCreationProducerProxy
{
    bool IsOnMapContext { get; }
    void TriggerWaypointCreationOnMap();
}
