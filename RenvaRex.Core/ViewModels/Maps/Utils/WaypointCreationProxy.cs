/*
 * Relays waypoint creation requests to the single action a map subscribed; a new subscription
 * replaces the old one, and triggers are ignored before subscribing or after unsubscribing.
 */
namespace RenvaRex.Core.ViewModels.Maps.Utils;
public class WaypointCreationProxy : IMapWaypointCreationProxy, IWaypointCreationProducerProxy
{
    private Action _action;

    public bool IsOnMapContext { get; private set; }

    public void TriggerWaypointCreationOnMap()
    {
        if (IsOnMapContext == false)
        {
            return;
        }

        _action?.Invoke();
    }

    public void SubscribeWaypointCreationAction(Action action)
    {
        _action = action;
        IsOnMapContext = true;
    }

    public void UnsubscribeWaypointCreationAction()
    {
        _action = null;
        IsOnMapContext = false;
    }
}
