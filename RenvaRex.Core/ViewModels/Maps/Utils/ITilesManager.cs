/*
 * Manages map tiles: loads points for tile coordinates (cancellable), counts points near a map
 * click, converts a coordinate and zoom to tile coordinates, and resets.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.Maps.Utils
{
    public interface ITilesManager
    {
        Task LoadPoints(MapTilesCoordinates mapTilesCoordinates, CancellationToken cancellationToken);
        CountNearPointsResult CountNearPoints(MapClick mapClick);
        MapTilesCoordinates Coordinates2Tiles(Coordinate coordinate, int zoom);

        void Reset();
    }
}
