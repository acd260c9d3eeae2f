/*
 * Keeps an in-memory cache of favorites, grouped by entity type, and fills it from the favorites
 * service on demand. GetFavoritesForAsync waits out any fill already running in the same group,
 * meaning types that need a location or types that don't. If the cache lacks the requested type,
 * or the caller asks for a reload, it fills either that one type or the whole group, then reads
 * the list back under the lock. Add and Remove patch lists that are already cached. ClearCache
 * drops all lists and resets both loading flags.
 */
using System.Threading;

using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Favorites;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;

namespace RenvaRex.Core.ViewModels.Favorites.Utils
{
    public class FavoritesDataLoader : IFavoritesDataLoader
    {
        readonly IFavoritesService _favoritesService;

        /// <summary>
        /// One flag per group, so a fill of location types doesn't block readers of non-location
        /// types. Readers poll these flags instead of holding a lock across the await.
        /// </summary>
        volatile bool _isLoadingFavorites;
        volatile bool _isLoadingFavoritesWithLocation;

        /// <summary>
        /// Keyed by the parent type from GetParentType, or by the type itself when it has no
        /// parent. The lists stored here are handed to callers as the same instances that Add and
        /// Remove change.
        /// </summary>
        readonly Dictionary<EntityType, List<FavoriteModel>> _favoritesCacheList = new Dictionary<EntityType, List<FavoriteModel>>();
        object _lockObject = new object();

        public FavoritesDataLoader(IFavoritesService favoritesService)
        {
            _favoritesService = favoritesService;
        }

        public CancellationToken CancellationToken { get; set; }

        public async Task<List<FavoriteModel>> GetFavoritesForAsync(EntityType type, bool reloadCache = false, bool loadOnlySpecificType = false)
        {
            var needsLocation = _favoritesService.TypesNeedingLocation.Contains(type);

            // The wait polls every 100 ms. If CancellationToken is cancelled, Task.Delay throws
            // and the wait ends with that exception.
            if (needsLocation)
                while (_isLoadingFavoritesWithLocation)
                    await Task.Delay(100, CancellationToken);
            else
                while (_isLoadingFavorites)
                    await Task.Delay(100, CancellationToken);

            bool needsFill;

            lock (_lockObject)
            {
                // An empty dictionary or a missing key triggers a fill. reloadCache forces one
                // even when the type is already cached.
                needsFill = _favoritesCacheList == null || !_favoritesCacheList.Any() || !_favoritesCacheList.ContainsKey(type) || reloadCache;
            }

            if (needsFill)
            {
                // Filling the whole group caches every sibling type in one service call, so later
                // requests for those types skip the fill.
                if (loadOnlySpecificType)
                    await FillCacheAsync(types: new[] { type }, needsLocation, CancellationToken);
                else
                    await FillCacheAsync(needsLocation ? _favoritesService.TypesNeedingLocation : _favoritesService.TypesNotNeedingLocation, needsLocation, CancellationToken);
            }

            lock (_lockObject)
            {
                if (_favoritesCacheList.TryGetValue(type, out List<FavoriteModel> favorites))
                    return favorites;
            }

            // Reached when the fill failed, returned null, or was followed by a ClearCache.
            return new List<FavoriteModel>();
        }

        public void ClearCache()
        {
            lock (_lockObject)
            {
                _favoritesCacheList.Clear();
                _isLoadingFavorites = false;
                // Resetting the flags releases any caller polling in GetFavoritesForAsync, even if
                // a fill is still running.
                _isLoadingFavoritesWithLocation = false;
            }
        }

        async Task FillCacheAsync(EntityType[] types, bool needsLocation, CancellationToken cancellationToken)
        {
            try
            {
                if (needsLocation)
                    _isLoadingFavoritesWithLocation = true;
                else
                    _isLoadingFavorites = true;

                var favorites = await _favoritesService.GetFavoritesForAsync(types, cancellationToken);

                // A null result leaves the cache as it was. The finally block still clears the
                // loading flag.
                if (favorites == null)
                    return;

                lock (_lockObject)
                {
                    // Every requested type gets a key, even with an empty list, so it counts as
                    // cached. A favorite whose GetParentType returns X is filed under X.
                    foreach (var item in types)
                        _favoritesCacheList[item] = favorites.Where(f => (f.Type.GetParentType() ?? f.Type) == item).ToList();
                }
            }
            finally
            {
                if (needsLocation)
                    _isLoadingFavoritesWithLocation = false;
                else
                    _isLoadingFavorites = false;
            }
        }

        public void Add(FavoriteModel favoriteModel)
        {
            lock (_lockObject)
            {
                // Does nothing when the type isn't cached yet; the next fill loads the favorite
                // from the service.
                if (_favoritesCacheList.TryGetValue(favoriteModel.Type.GetParentType() ?? favoriteModel.Type, out List<FavoriteModel> value))
                {
                    if (value == null)
                        return;

                    value.Add(favoriteModel);
                }
            }
        }

        public void Remove(FavoriteModel favoriteModel)
        {
            lock (_lockObject)
            {
                if (_favoritesCacheList.TryGetValue(favoriteModel.Type.GetParentType() ?? favoriteModel.Type, out List<FavoriteModel> value))
                {
                    if (value == null)
                        return;

                    // The match is by Id, so another instance with the same Id is removed.
                    value.RemoveSingleOrDefault(f => f.Id == favoriteModel.Id);
                }
            }
        }
    }
}
