/*
 * Holds one waypoint-creation action: subscribing registers it, and unsubscribing takes no
 * argument.
 */
namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface IMapWaypointCreationProxy
{
    void SubscribeWaypointCreationAction(Action action);
    void UnsubscribeWaypointCreationAction();
}
