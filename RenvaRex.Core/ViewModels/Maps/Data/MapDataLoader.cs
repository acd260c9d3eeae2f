/*
 * Fetches map items and their details from the map service, either for a bounding region or for a
 * single id, and keeps an Id-keyed store of known items. Both public LoadMapItems overloads lead
 * into one private method. It picks the region or body-of-water request, narrows pin types to
 * posts when PoIs are not allowed, and discards results once cancellation is requested. It then
 * compares the returned items with the store to pick out the unseen ones. Detail loading is routed
 * the same way, by region or by id and entity type, and the two trailing classes only hold
 * delegates for entity and cluster loading.
 */
namespace RenvaRex.Core.ViewModels.Maps.Data
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using RenvaRex.Core.Enums;
    using RenvaRex.Core.Models;
    using RenvaRex.Core.Models.Maps;
    using RenvaRex.Core.Services;
    using RenvaRex.Core.Services.Maps;
    using RenvaRex.Core.Utilities;
    using RenvaRex.Core.Utilities.Extensions;

    /// <summary>
    /// Remembers map items by Id so repeat loads can report only the ones not yet seen. Loading
    /// never adds to this store; callers do that through InsertOrUpdateEntities. The dictionary is
    /// used without a lock.
    /// </summary>
    public class MapDataLoader : IMapDataLoader
    {
        private ILog _logger;
        /// <summary>
        /// Every request for items or details goes through this service.
        /// </summary>
        private IMapService _mapService;

        /// <summary>
        /// FilterNewEntities and GetEntityById read this store; InsertOrUpdateEntities and
        /// DeleteEntityById write to it; Reset empties it.
        /// </summary>
        private IDictionary<string, MapItem> _entities = new Dictionary<string, MapItem>();

        /// <summary>
        /// Neither argument is checked, so a null logger or service fails only when first used.
        /// </summary>
        public MapDataLoader(ILog logger, IMapService mapService)
        {
            _logger = logger;
            _mapService = mapService;
        }

        /// <summary>
        /// A null or empty bodyOfWaterId makes the private method throw, because the region is null
        /// as well.
        /// </summary>
        public async Task<(IList<MapItem> newEntities, IList<MapItem> allEntities)> LoadMapItems(string bodyOfWaterId,
                                                                                        MapDataSettings mapSettings,
                                                                                        bool canLoadPoIs,
                                                                                        Coordinate myLocation,
                                                                                        CancellationToken cancelationToken)
        {
            // A null region sends this through the body-of-water branch, and the posts count is
            // dropped.
            var (newEntities, allEntities, _) = await LoadMapItems(null, bodyOfWaterId, mapSettings, canLoadPoIs, myLocation, cancelationToken);

            return (newEntities, allEntities);
        }

        /// <summary>
        /// A null region falls through to the body-of-water branch with a null id, so it throws.
        /// </summary>
        public Task<(IList<MapItem> newEntities, IList<MapItem> allEntities, int postsCount)> LoadMapItems(MapRegion mapRegion,
                                                                                        MapDataSettings mapSettings,
                                                                                        bool canLoadPoIs,
                                                                                        Coordinate myLocation,
                                                                                        CancellationToken cancelationToken)
        {
            return LoadMapItems(mapRegion, null, mapSettings, canLoadPoIs, myLocation, cancelationToken);
        }

        /// <summary>
        /// A region takes precedence over bodyOfWaterId, and with neither this throws. Cancellation
        /// before or after the request, or an OperationCanceledException, returns (null, null, 0)
        /// instead of throwing.
        /// </summary>
        private async Task<(IList<MapItem> newEntities, IList<MapItem> allEntities, int postsCount)> LoadMapItems(MapRegion mapRegion,
                                                                                        string bodyOfWaterId,
                                                                                        MapDataSettings mapSettings,
                                                                                        bool canLoadPoIs,
                                                                                        Coordinate myLocation,
                                                                                        CancellationToken cancelationToken)
        {
            // The stopwatch is stopped in the finally block, but the two timing logs read Elapsed
            // before that, right after filtering.
            Stopwatch stopWatch = new Stopwatch();
            _logger.Trace($"LoadEntitiesAsync started at {DateTime.Now}");

            // Despite its name, this holds every item the service returned, of any type, and is
            // returned as allEntities.
            IList<MapItem> bodiesOfWater = null;
            IList<MapItem> newEntities = null;

            // Only the bounding-box call sets this; the body-of-water branch leaves it at zero.
            int postsCount = 0;

            try
            {
                stopWatch.Reset();
                stopWatch.Start();

                if (cancelationToken.IsCancellationRequested)
                {
                    _logger.Trace("ChangedPosition data loading canceled before making the request");
                    return (null, null, 0);
                }

                IEnumerable<EntityType> pins;
                // Without PoI access only post pin types remain. If none remain, no request is
                // made and an empty list is returned.
                if (!canLoadPoIs)
                {
                    // The Where is deferred and is evaluated by the Any calls below. For example,
                    // pins holding one post type and one non-post type keep just the post type, so
                    // the request is still made; pins holding only non-post types leave nothing.
                    pins = mapSettings.Pins.Where(l => l.IsPost());
                }
                else
                {
                    pins = mapSettings.Pins;
                }

                if (mapRegion != null)
                {
                    // The filtered pins only decide whether to call the service; mapSettings is
                    // passed on unchanged.
                    if (pins.Any())
                    {
                        (bodiesOfWater, postsCount) = await _mapService.GetMapItemsByBoundingBox(mapRegion, myLocation, canLoadPoIs, mapSettings, cancelationToken);
                    }
                    else
                    {
                        // An empty list rather than null makes FilterNewEntities return an empty
                        // list, so the caller gets two empty lists and a count of zero.
                        bodiesOfWater = new List<MapItem>();
                        postsCount = 0;
                    }
                }
                else if (!string.IsNullOrEmpty(bodyOfWaterId))
                {
                    if (pins.Any())
                    {
                        // This service call returns only the list, with no posts count.
                        bodiesOfWater = await _mapService.GetMapItemsByBodyOfWater(bodyOfWaterId, myLocation, canLoadPoIs, mapSettings, cancelationToken);
                    }
                    else
                    {
                        bodiesOfWater = new List<MapItem>();
                    }
                }
                else
                {
                    // This is thrown inside the try, so the general catch logs it and rethrows it.
                    // Because pins are computed first, a null mapSettings raises a
                    // NullReferenceException before this check is reached.
                    throw new Exception("mapRegion and bodyOfWaterId can't be null at the same time");
                }

                // A response that arrives after cancellation is discarded.
                if (cancelationToken.IsCancellationRequested)
                {
                    _logger.Trace("ChangedPosition data loading canceled after making the request");
                    return (null, null, 0);
                }

                // Compared against known items only; nothing is stored here.
                newEntities = FilterNewEntities(bodiesOfWater);

                _logger.Trace("MapDataLoader - LoadEntities -> Ended loading all the pages for the region");
                stopWatch.Stop();

                // Count() on an IList reads its Count property, and the ?? 0 covers a null list
                // from the service.
                _logger.Trace($"Loaded {bodiesOfWater?.Count() ?? 0} entities in {stopWatch.Elapsed}");
                // A null newEntities prints as blank here.
                _logger.Trace($"After Filtering, bound {newEntities?.Count()} entities in {stopWatch.Elapsed}");
            }
            catch (OperationCanceledException)
            {
                // This also catches TaskCanceledException, so a canceled service task gives the
                // same null result as the explicit checks, but without a log line.
                return (null, null, 0);
            }
            catch (Exception)
            {
                // Any other failure is logged and rethrown with its original stack.
                _logger.Trace("MapDataLoader - LoadEntities -> Failed to load entities for region");
                throw;
            }
            finally
            {
                // This runs on every exit, including the early cancellation returns.
                stopWatch.Stop();
            }
            // newEntities is a subset of allEntities, and both are null if the service returned
            // null.
            return (newEntities, bodiesOfWater, postsCount);
        }

        /// <summary>
        /// A null region throws here, because the entityId passed on is null.
        /// </summary>
        public Task<IList<MapItemDetail>> LoadMapItemsDetail(MapRegion mapRegion,
                                                             MapDataSettings mapSettings,
                                                             Coordinate distanceTargetLocation,
                                                             CancellationToken cancelationToken)
        {
            return LoadMapItemsDetail(mapRegion, null, null, mapSettings, distanceTargetLocation, cancelationToken);
        }

        /// <summary>
        /// Only BodyOfWater, User and Group types are served; any other type throws.
        /// </summary>
        public Task<IList<MapItemDetail>> LoadMapItemsDetail(string entityId,
                                                             EntityType entityType,
                                                             MapDataSettings mapSettings,
                                                             Coordinate distanceTargetLocation,
                                                             CancellationToken cancelationToken)
        {
            return LoadMapItemsDetail(null, entityId, entityType, mapSettings, distanceTargetLocation, cancelationToken);
        }

        /// <summary>
        /// A region wins over entityId. Otherwise only body-of-water, user and group ids are
        /// served, and every other case throws.
        /// </summary>
        private Task<IList<MapItemDetail>> LoadMapItemsDetail(MapRegion mapRegion,
                                                              string entityId,
                                                              EntityType? entityType,
                                                              MapDataSettings mapSettings,
                                                              Coordinate distanceTargetLocation,
                                                              CancellationToken cancelationToken)
        {
            // Unlike LoadMapItems, there is no pin filtering, cancellation check or catch here.
            // The service task is returned as is, so its cancellation or failure reaches the
            // caller when the task is awaited.
            if (mapRegion != null)
            {
                return _mapService.GetMapItemsDetailByBoundingBox(mapRegion, distanceTargetLocation, mapSettings, cancelationToken);
            }
            else if (!string.IsNullOrEmpty(entityId) && entityType == EntityType.BodyOfWater)
            {
                return _mapService.GetMapItemsDetailByBodyOfWater(entityId, distanceTargetLocation, mapSettings, cancelationToken);
            }
            else if (!string.IsNullOrEmpty(entityId) && entityType == EntityType.User)
            {
                return _mapService.GetMapItemsDetailByUser(entityId, distanceTargetLocation, mapSettings, cancelationToken);
            }
            else if (!string.IsNullOrEmpty(entityId) && entityType == EntityType.Group)
            {
                return _mapService.GetMapItemsDetailByGroup(entityId, distanceTargetLocation, mapSettings, cancelationToken);

            }
            else
            {
                // This method is not async, so this exception is thrown directly by the call and
                // is not stored in a returned task.
                throw new Exception("mapRegion and bodyOfWaterId can't be null at the same time");
            }
        }

        /// <summary>
        /// After this, the next load reports every returned item as new.
        /// </summary>
        public void Reset()
        {
            _entities.Clear();
        }

        /// <summary>
        /// Returns null for an unknown id, after two dictionary lookups.
        /// </summary>
        public MapItem GetEntityById(string id)
        {
            // A null id throws from the dictionary.
            if (!_entities.ContainsKey(id))
            {
                return null;
            }

            return _entities[id];
        }

        /// <summary>
        /// Example: with A in the store, the batch [A, B, B] gives [B, B], because B is not yet
        /// stored.
        /// </summary>
        private IList<MapItem> FilterNewEntities(IList<MapItem> mapItems)
        {
            // Null passes through as null, and an empty list gives an empty list.
            if (mapItems == null) return mapItems;
            var entities = new List<MapItem>();

            foreach (var e in mapItems)
            {
                // The store is not updated during the loop, so items repeated within one batch all
                // pass.
                if (!_entities.ContainsKey(e.Id))
                {
                    entities.Add(e);
                }
            }

            return entities;
        }

        /// <summary>
        /// A null list is ignored, but a null item inside it throws when its Id is read.
        /// </summary>
        public void InsertOrUpdateEntities(IList<MapItem> mapItems)
        {
            if (null == mapItems)
                return;

            foreach (var mapItem in mapItems)
            {
                // The last item with a given Id wins.
                _entities[mapItem.Id] = mapItem;
            }
        }

        /// <summary>
        /// A null mapItem is wrapped in a one-element array and then throws inside the loop.
        /// </summary>
        public void InsertOrUpdateEntity(MapItem mapItem)
        {
            InsertOrUpdateEntities(new MapItem[] { mapItem });
        }

        public void DeleteEntityById(string id)
        {
            // An unknown id does nothing; a null id throws from ContainsKey.
            if (_entities.ContainsKey(id))
            {
                _entities.Remove(id);
            }
        }
    }

    /// <summary>
    /// Each delegate here returns a Task, unlike MapClusterLoadCallbacks, whose delegates are plain
    /// Actions.
    /// </summary>
    public class MapEntityLoadCallbacks
    {
        public Func<IList<MapItem>, Task> NewDataCallback { get; set; }
        public Func<Task> CancelledCallback { get; set; }

        public Func<string, Task> FailedCallback { get; set; }

        /// <summary>
        /// This takes a MapEntityType, a different type from the EntityType used by the loader
        /// above.
        /// </summary>
        public Func<MapEntityType, Task> EntitiesNotLoadedCallback { get; set; }

        public Func<Task> CompletedLoadingAllDataCallback { get; set; }
    }

    /// <summary>
    /// These are synchronous counterparts for cluster loads, with only new-data, cancelled and
    /// failed delegates.
    /// </summary>
    public class MapClusterLoadCallbacks
    {
        public Action<IList<MapCluster>> NewDataCallback { get; set; }
        public Action CancelledCallback { get; set; }

        public Action<string> FailedCallback { get; set; }
    }
}
