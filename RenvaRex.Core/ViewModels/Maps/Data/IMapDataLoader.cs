/*
 * The contract for loading map items, either for a body of water or for a region, and for keeping
 * them by Id. Loaders return both the items new to a call and the whole set known afterwards, and
 * can look up, insert, update, delete and reset the kept items.
 */
namespace RenvaRex.Core.ViewModels.Maps.Data
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using RenvaRex.Core.Enums;
    using RenvaRex.Core.Models;
    using RenvaRex.Core.Models.Maps;

    /// <summary>
    /// Loads map items for a region or a body of water and remembers them by Id.
    /// </summary>
    public interface IMapDataLoader
    {
        /// <summary>
        /// Loads by body-of-water Id, taking a flag for points of interest and the user's location,
        /// and returns the items new to this call together with all items.
        /// </summary>
        Task<(IList<MapItem> newEntities, IList<MapItem> allEntities)> LoadMapItems(string bodyOfWaterId,
                                                                                   MapDataSettings mapSettings,
                                                                                   bool canLoadPoIs,
                                                                                   Coordinate myLocation,
                                                                                   CancellationToken cancelationToken);

        /// <summary>
        /// The region version also returns a posts count beside the two item lists.
        /// </summary>
        Task<(IList<MapItem> newEntities, IList<MapItem> allEntities, int postsCount)> LoadMapItems(MapRegion mapRegion,
                                                                                                   MapDataSettings mapSettings,
                                                                                                   bool canLoadPoIs,
                                                                                                   Coordinate myLocation,
                                                                                                   CancellationToken cancelationToken);

        /// <summary>
        /// Returns item details for a region, with distances measured from the given location.
        /// </summary>
        Task<IList<MapItemDetail>> LoadMapItemsDetail(MapRegion mapRegion,
                                                      MapDataSettings mapSettings,
                                                      Coordinate distanceTargetLocation,
                                                      CancellationToken cancelationToken);

        /// <summary>
        /// Returns item details for one entity, identified by its Id and entity type.
        /// </summary>
        Task<IList<MapItemDetail>> LoadMapItemsDetail(string entityId,
                                                      EntityType entityType,
                                                      MapDataSettings mapSettings,
                                                      Coordinate distanceTargetLocation,
                                                      CancellationToken cancelationToken);

        /// <summary>
        /// Clears what the loader keeps.
        /// </summary>
        void Reset();

        /// <summary>
        /// Looks up a kept item by its Id.
        /// </summary>
        MapItem GetEntityById(string id);

        /// <summary>
        /// Inserts new items and updates existing ones, matched by Id.
        /// </summary>
        void InsertOrUpdateEntities(IList<MapItem> mapItems);

        void InsertOrUpdateEntity(MapItem mapItem);

        /// <summary>
        /// Removes the kept item with this Id.
        /// </summary>
        void DeleteEntityById(string id);
    }
}
