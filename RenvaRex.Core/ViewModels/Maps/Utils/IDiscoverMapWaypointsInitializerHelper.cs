/*
 * Initializes waypoints asynchronously, cancellable through the given token.
 */
namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface IDiscoverMapWaypointsInitializerHelper
{
    Task InitializeWaypoints(CancellationToken cancellationToken);
}
