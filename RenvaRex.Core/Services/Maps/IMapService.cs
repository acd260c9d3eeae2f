using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.ViewModels.Maps.Utils;

namespace RenvaRex.Core.Services.Maps;

/// <summary>
/// Map pins and their details for a region, a body of water, a user or a group, filtered by the
/// map settings.
/// </summary>
public interface IMapService
{
    /// <summary>
    /// The pins in the region and the number of posts there.
    /// </summary>
    Task<(IList<MapItem>, int)> GetMapItemsByBoundingBox(MapRegion mapRegion, Coordinate myLocation, bool canLoadPoIs, MapDataSettings mapSettings, CancellationToken cancellationToken);

    Task<IList<MapItem>> GetMapItemsByBodyOfWater(string bodyOfWaterId, Coordinate myLocation, bool canLoadPoIs, MapDataSettings mapSettings, CancellationToken cancellationToken);

    Task<IList<MapPoint>> GetMapItemsByTilesCoordinates(MapTilesCoordinates mapTilesCoordinates, MapDataSettings mapSettings, CancellationToken cancellationToken);

    Task<IList<MapItemDetail>> GetMapItemsDetailByBoundingBox(MapRegion mapRegion, Coordinate distanceTargetLocation, MapDataSettings mapSettings, CancellationToken cancellationToken);

    Task<IList<MapItemDetail>> GetMapItemsDetailByBodyOfWater(string bodyOfWaterId, Coordinate distanceTargetLocation, MapDataSettings mapSettings, CancellationToken cancellationToken);

    Task<IList<MapItemDetail>> GetMapItemsDetailByUser(string userId, Coordinate distanceTargetLocation, MapDataSettings mapSettings, CancellationToken cancellationToken);

    Task<IList<MapItemDetail>> GetMapItemsDetailByGroup(string groupId, Coordinate distanceTargetLocation, MapDataSettings mapSettings, CancellationToken cancellationToken);
}
