using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Maps;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages;
using RenvaRex.Core.ViewModels.Maps.Utils;

namespace RenvaRex.Core.Utilities.Maps
{
    /// <summary>
    /// Caches one MapModesSettings in memory and mirrors it to Preferences; every mutating method
    /// works on a deep clone, calls the service, then stores the clone as the new cache.
    /// </summary>
    public class MapModesManager : IMapModesManager
    {
        private MapModesSettings _mapModesSettings;
        private readonly ICoreServices _coreServices;
        private readonly IMapModesService _mapModesService;
        private readonly IMembershipLevelService _membershipLevelService;
        private readonly IDiscoverMapUsageTracker _discoverMapUsageTracker;

        public MapModesSettings DefaultMapModesSettings { get; private set; }

        // Each method that calls GetMapModesSettings has its own CancellationToken. We link the method's CancellationToken with
        // this RenewableCancellationToken in GetMapModesSettings, so that renewing it in Clear cancels any ongoing loading.
        private readonly RenewableCancellationTokenSource _renewableCancellationTokenSource = new RenewableCancellationTokenSource();

        // Limits GetMapModesSettings to one caller at a time, so that concurrent calls don't create more than one API call.
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        public MapModesManager(ICoreServices coreServices, IMapModesService mapModesService, IBrandableCore brandableCore,
            IMembershipLevelService membershipLevelService, IDiscoverMapUsageTracker discoverMapUsageTracker)
        {
            _coreServices = coreServices;
            _mapModesService = mapModesService;
            _membershipLevelService = membershipLevelService;
            _discoverMapUsageTracker = discoverMapUsageTracker;

            _discoverMapUsageTracker.Initialize("Map");

            // The default setup gets a fresh random id per manager instance, so its id never
            // matches one returned by the service.
            var defaultMapModeId = Guid.NewGuid().ToString();
            DefaultMapModesSettings = new MapModesSettings
            {
                MapModes = new List<MapMode>() { new MapMode
                    { Id = defaultMapModeId, Name = "Default Map Mode", IdentityName = brandableCore.AppName } },
            };
            // The active mode is a deep clone, not the list entry itself, so edits to the active
            // mode never alter the stored list until saved.
            DefaultMapModesSettings.ActiveMapMode = DefaultMapModesSettings.MapModes.First().DeepCloneByExpressionTrees();
        }

        /// <summary>
        /// Retrieves user map modes settings using cache plus some local operations which make it "not just a cache".
        /// </summary>
        /// <param name="noCache">When set to true, it will make an API call, ignoring any cache currently loaded.</param>
        /// <returns>Map modes settings object</returns>
        /// <exception cref="MapModesLoadingException">Thrown in case that retrieving map modes from the service fails to load,
        /// even after retrial, **AND** there are no existent full-empty cache.</exception>
        public async Task<MapModesSettings> GetMapModesSettings(bool noCache, CancellationToken cancellationToken)
        {
            // Linking both tokens lets either the caller or Clear cancel the load; the linked
            // source is not disposed here.
            var localToken = CancellationTokenSource.CreateLinkedTokenSource(_renewableCancellationTokenSource.Token, cancellationToken).Token;

            // If no cache must be used, we just set it to null, so that the next part of the execution will retrieve the map modes
            if (noCache)
            {
                // Clearing before taking the semaphore means a caller already waiting inside will
                // also see no cache and reload.
                _mapModesSettings = null;
            }

            // We must limit the execution of this method to one thread at a time, then we use SemaphoreSlim to control that
            // as an awaitable block.
            using (await _semaphore.AwaitDisposableAsync(localToken))
            {
                // If map modes are cached we return the cache value
                if (_mapModesSettings != null)
                {
                    return _mapModesSettings;
                }

                // Starts from the persisted settings so a previous active mode and list survive
                // when the service call fails.
                var currentlyStoredMapModesSettings = _coreServices.Preferences.MapModesSettings;

                // If map modes are not cached in memory, we get them calling the API
                var retryCount = 0;
                // At most two attempts; a successful pass sets _mapModesSettings through
                // TrackMapModeChanges, which ends the loop.
                while (retryCount < 2 && _mapModesSettings == null)
                {
                    try
                    {
                        // The service result replaces the stored list before any check, so on a
                        // later failure the list holds whatever was last assigned.
                        currentlyStoredMapModesSettings.MapModes =
                            await _mapModesService.GetMapModes(localToken);

                        // ToList materializes the sequence so the Editable and pin changes below
                        // apply to the same instances kept in MapModes, provided the service
                        // returned a list of reference objects.
                        var mapModes = currentlyStoredMapModesSettings.MapModes.ToList();

                        // Only the map modes owned by the current user are editable.
                        mapModes.ForEach(m =>
                        {
                            m.Editable = m.IdentityId == _coreServices.Preferences.UserId;
                            RemoveInvalidPinsFromMapModeIfAny(m);
                        });

                        // Only an unmodified active mode is refreshed from the server copy; one
                        // with pending user changes keeps its local edits.
                        if (currentlyStoredMapModesSettings.ActiveMapMode?.HasUserChanges == false)
                        {
                            if (mapModes.Any(m => m.Id == currentlyStoredMapModesSettings.ActiveMapMode.Id))
                            {
                                currentlyStoredMapModesSettings.ActiveMapMode = mapModes.First(m => m.Id == currentlyStoredMapModesSettings.ActiveMapMode.Id)
                                    .DeepCloneByExpressionTrees();
                            }
                        }

                        // If the active map mode is missing, no longer exists, or is not free while custom map modes are not enabled
                        // for the user's membership, we fall back to the first free map mode.
                        if (currentlyStoredMapModesSettings.ActiveMapMode == null || mapModes.All(m => m.Id != currentlyStoredMapModesSettings.ActiveMapMode.Id) || (
                            (!currentlyStoredMapModesSettings.ActiveMapMode.IsFree || currentlyStoredMapModesSettings.ActiveMapMode.Editable) &&
                            !_membershipLevelService.IsEnabled(Feature.CustomMapModes)))
                        {
                            // If no free mode exists, freeMapMode is null and the active mode
                            // becomes whatever cloning null yields.
                            var freeMapMode = mapModes.FirstOrDefault(m => m.IsFree);
                            currentlyStoredMapModesSettings.ActiveMapMode = freeMapMode.DeepCloneByExpressionTrees();
                        }

                        // If the operation was cancelled meanwhile (like on user logout), we must prevent replacing the cached values
                        // with this "probably old one".
                        if (localToken.IsCancellationRequested)
                        {
                            // Returning null rather than the result keeps a load that outlived a
                            // logout from overwriting the cleared cache; callers must handle null.
                            return null;
                        }

                        TrackMapModeChanges(currentlyStoredMapModesSettings);
                    }
                    catch (Exception ex)
                    {
                        _coreServices.Log.Exception(new Exception("There was a problem loading remote map modes.", ex));
                        retryCount++;
                        // Throws only on the second failure and only when there is no list to fall
                        // back on; otherwise the loop ends and the stored settings are returned.
                        if (retryCount == 2 && !currentlyStoredMapModesSettings.MapModes.Any())
                        {
                            throw new MapModesLoadingException("It was not possible to load user map modes", ex);
                        }
                    }
                }

                // Reached after success or after two failures with a non-empty stored list.
                return currentlyStoredMapModesSettings;
            }
        }

        /// <summary>
        /// Retrieves user map modes settings using cache plus some local operations which make it "not just a cache".
        /// </summary>
        /// <returns>Map modes settings object</returns>
        /// <exception cref="MapModesLoadingException">Thrown in case that retrieving map modes from the service fails to load,
        /// even after retrial, **AND** there are no existent full-empty cache.</exception>
        public Task<MapModesSettings> GetMapModesSettings(CancellationToken cancellationToken)
        {
            return GetMapModesSettings(false, cancellationToken);
        }

        /// <summary>
        /// When areUserChanges is false the HasUserChanges flag is left as it is and only the cache
        /// is updated.
        /// </summary>
        public Task TrackActiveMapModeChanges(MapModesSettings mapModesSettings, bool areUserChanges, CancellationToken cancellationToken)
        {
            if (areUserChanges)
            {
                // Compares against the list entry with the same id, so any difference from the
                // saved version marks the active mode as changed.
                var hasUserChanges = IsMapModeChanged(mapModesSettings, mapModesSettings.ActiveMapMode);
                mapModesSettings.ActiveMapMode.HasUserChanges = hasUserChanges;
            }

            TrackMapModeChanges(mapModesSettings);
            // Completes synchronously; the token is not used.
            return Task.FromResult(0);
        }

        public async Task<MapModesSettings> SaveActiveMapModeChanges(MapModesSettings mapModesSettings, CancellationToken cancellationToken)
        {
            return await SaveMapModeChanges(mapModesSettings.ActiveMapMode, cancellationToken);
        }

        public async Task<MapModesSettings> SaveMapModeChanges(MapMode mapMode, CancellationToken cancellationToken)
        {
            var mapModesSettings = await GetMapModesSettings(cancellationToken);

            // Perform a deep copy of the contents to allow a revert, in case of errors (lives just this method's scope).
            var mapModesSettingsCopy = mapModesSettings.DeepCloneByExpressionTrees();
            // Working on a clone leaves the caller's map mode and the cached settings unchanged if
            // the update call throws.
            var mapModeCopy = mapMode.DeepCloneByExpressionTrees();

            // Not editable map modes represent the standard modes delivered by the app so user cannot persist anything.
            if (mapModeCopy.HasUserChanges && !mapModeCopy.Editable)
            {
                throw new InvalidOperationException(
                    $"You cannot persist pending changes since they are done on a map mode that is not editable. Map mode id = {mapMode.Id}");
            }

            mapModeCopy.HasUserChanges = false;

            var mapModesList = mapModesSettingsCopy.MapModes.ToList();
            var index = mapModesList.IndexOf(m => m.Id == mapMode.Id);
            // IndexOf returns -1 when the id is not in the list, so indexing here throws for an
            // unknown map mode.
            mapModesList[index] = mapModeCopy;
            mapModesSettingsCopy.MapModes = mapModesList;

            // Compared against the cached settings, whose active mode is the one the user sees.
            if (mapModeCopy.Id == mapModesSettings.ActiveMapMode.Id)
            {
                mapModesSettingsCopy.ActiveMapMode = mapModeCopy.DeepCloneByExpressionTrees();
            }

            // The cache is replaced only after the server accepts the update.
            await _mapModesService.UpdateMapMode(mapModeCopy, cancellationToken);

            TrackMapModeChanges(mapModesSettingsCopy);

            if (mapModeCopy.Id == mapModesSettings.ActiveMapMode.Id)
            {
                // Notify to all ViewModels that are waiting for a 'map mode updated' event.
                _coreServices.Messenger.Publish(new MapModeUpdatedMessage(this, mapModesSettings.ActiveMapMode), false);
            }

            _discoverMapUsageTracker.TrackMapModeSaved();

            return mapModesSettingsCopy;
        }

        public async Task<MapModesSettings> SaveMapModeChangesAsNew(MapMode mapMode, string name, string description, bool activate, CancellationToken cancellationToken)
        {
            var mapModesSettings = await GetMapModesSettings(cancellationToken);
            var mapModesSettingsCopy = mapModesSettings.DeepCloneByExpressionTrees();
            var newMapMode = mapMode.DeepCloneByExpressionTrees();
            // A new id makes this a separate mode; the source mode stays untouched in the list.
            newMapMode.Id = Guid.NewGuid().ToString();
            newMapMode.Name = name;
            newMapMode.Description = description;
            newMapMode.IdentityId = _coreServices.Preferences.UserId;
            newMapMode.IdentityName = _coreServices.Preferences.FirstName + " " + _coreServices.Preferences.LastName;
            newMapMode.IdentityImage = _coreServices.Preferences.ProfileMedia;
            newMapMode.Editable = true;
            newMapMode.HasUserChanges = false;

            var newMapModesList = mapModesSettingsCopy.MapModes.ToList();

            // New modes go to the top of the list.
            newMapModesList.Insert(0, newMapMode);
            mapModesSettingsCopy.MapModes = newMapModesList;

            // Created on the server before activation and caching, so a failed call leaves the
            // cache as it was.
            await _mapModesService.CreateMapMode(newMapMode, cancellationToken);

            if (activate)
            {
                SetActiveMapMode(mapModesSettingsCopy, newMapMode);
            }

            TrackMapModeChanges(mapModesSettingsCopy);

            if (activate)
            {
                _coreServices.Messenger.Publish(new MapModeSelectedMessage(this, mapModesSettingsCopy.ActiveMapMode.Id), false);
            }

            _discoverMapUsageTracker.TrackMapModeSaved();

            return mapModesSettingsCopy;
        }

        /// <summary>
        /// Sets the current active map mode signaling it by id.
        /// </summary>
        /// <param name="id">The id of the map mode to activate.</param>
        /// <returns>Map modes settings with the active map mode set.</returns>
        public async Task<MapModesSettings> SetActiveMapMode(string id, CancellationToken cancellationToken)
        {
            // Passes default instead of cancellationToken, so this load cannot be cancelled by the
            // caller.
            var mapModesSettings = await GetMapModesSettings(default);
            var activeMapMode = mapModesSettings.MapModes.FirstOrDefault(m => m.Id == id);
            // An unknown id yields a null match, which is cloned into the active mode.
            SetActiveMapMode(mapModesSettings, activeMapMode);
            // Mutates the cached instance in place rather than a copy.
            TrackMapModeChanges(mapModesSettings);
            _coreServices.Messenger.Publish(new MapModeSelectedMessage(this, id), false);
            return mapModesSettings;
        }

        public async Task<MapModesSettings> MoveToTop(string id, CancellationToken cancellationToken)
        {
            var mapModesSettings = await GetMapModesSettings(cancellationToken);
            var mapModesSettingsCopy = mapModesSettings.DeepCloneByExpressionTrees();
            var mapModesList = mapModesSettingsCopy.MapModes.ToList();

            var index = mapModesList.IndexOf(m => m.Id == id);

            // Item not found or already at the top
            if (index <= 0)
            {
                return mapModesSettingsCopy;
            }

            var itemToMove = mapModesList[index];
            mapModesList.RemoveAt(index); // Remove from current position
            mapModesList.Insert(0, itemToMove); // Insert at top

            mapModesSettingsCopy.MapModes = mapModesList;

            await _mapModesService.SortMapModes(mapModesList.Select(m => m.Id), cancellationToken);

            TrackMapModeChanges(mapModesSettingsCopy);

            return mapModesSettingsCopy;
        }

        public async Task<MapModesSettings> MoveUp(string id, CancellationToken cancellationToken)
        {
            var mapModesSettings = await GetMapModesSettings(cancellationToken);
            var mapModesSettingsCopy = mapModesSettings.DeepCloneByExpressionTrees();
            var mapModesList = mapModesSettingsCopy.MapModes.ToList();

            var index = mapModesList.IndexOf(m => m.Id == id);

            // Item not found or already at the top
            if (index <= 0)
            {
                return mapModesSettingsCopy;
            }

            (mapModesList[index - 1], mapModesList[index]) = (mapModesList[index], mapModesList[index - 1]);

            mapModesSettingsCopy.MapModes = mapModesList;

            await _mapModesService.SortMapModes(mapModesList.Select(m => m.Id), cancellationToken);

            TrackMapModeChanges(mapModesSettingsCopy);

            return mapModesSettingsCopy;
        }

        public async Task<MapModesSettings> MoveDown(string id, CancellationToken cancellationToken)
        {
            var mapModesSettings = await GetMapModesSettings(cancellationToken);
            var mapModesSettingsCopy = mapModesSettings.DeepCloneByExpressionTrees();
            var mapModesList = mapModesSettingsCopy.MapModes.ToList();

            var index = mapModesList.IndexOf(m => m.Id == id);

            // Item not found or it's already at the last position
            if (index < 0 || index >= mapModesList.Count - 1)
            {
                return mapModesSettingsCopy;
            }

            (mapModesList[index + 1], mapModesList[index]) = (mapModesList[index], mapModesList[index + 1]);

            mapModesSettingsCopy.MapModes = mapModesList;

            await _mapModesService.SortMapModes(mapModesList.Select(m => m.Id), cancellationToken);

            TrackMapModeChanges(mapModesSettingsCopy);

            return mapModesSettingsCopy;
        }

        public async Task<MapModesSettings> MoveItem(int index, int toPos, CancellationToken cancellationToken)
        {
            var mapModesSettings = await GetMapModesSettings(cancellationToken);
            var mapModesSettingsCopy = mapModesSettings.DeepCloneByExpressionTrees();
            var mapModesList = mapModesSettingsCopy.MapModes.ToList();

            if (index < 0 || index >= mapModesList.Count || toPos < 0)
            {
                return mapModesSettingsCopy;
            }

            // Positions past the end are clamped to the last slot; for 5 items, toPos 9 becomes 4.
            toPos = Math.Min(toPos, mapModesList.Count - 1);

            var item = mapModesList[index];
            // Removing first shifts later items left, so toPos refers to the list after removal.
            mapModesList.RemoveAt(index);
            mapModesList.Insert(toPos, item);

            mapModesSettingsCopy.MapModes = mapModesList;

            await _mapModesService.SortMapModes(mapModesList.Select(m => m.Id), cancellationToken);

            TrackMapModeChanges(mapModesSettingsCopy);

            return mapModesSettingsCopy;
        }

        public async Task<MapModesSettings> DeleteMapMode(string id, CancellationToken cancellationToken)
        {
            var mapModesSettings = await GetMapModesSettings(cancellationToken);
            var mapModesSettingsCopy = mapModesSettings.DeepCloneByExpressionTrees();
            var mapModesList = mapModesSettingsCopy.MapModes.ToList();
            // Removed locally before the server call; the cache changes only after DeleteMapMode
            // succeeds.
            mapModesList.RemoveSingle(m => m.Id == id);
            mapModesSettingsCopy.MapModes = mapModesList;

            await _mapModesService.DeleteMapMode(id, cancellationToken);

            var changedToOtherMapMode = false;
            if (mapModesSettingsCopy.ActiveMapMode.Id == id)
            {
                // When the deleted mode was active, the first non-editable mode becomes active.
                SetActiveMapMode(mapModesSettingsCopy, mapModesSettingsCopy.MapModes.FirstOrDefault(m => !m.Editable));
                changedToOtherMapMode = true;
            }

            TrackMapModeChanges(mapModesSettingsCopy);
            // Carries the id of the mode active after deletion, not the deleted id.
            _coreServices.Messenger.Publish(new MapModeDeletedMessage(this, mapModesSettingsCopy.ActiveMapMode.Id), false);

            if (changedToOtherMapMode)
            {
                _coreServices.Messenger.Publish(new MapModeSelectedMessage(this, mapModesSettingsCopy.ActiveMapMode.Id), false);
            }

            return mapModesSettingsCopy;
        }

        public async Task<MapModesSettings> ChangeToFreeMapModeIfNotVip(CancellationToken cancellationToken)
        {
            var mapModesSettings = await GetMapModesSettings(cancellationToken);

            // This is de facto a user downgrade (no VIP user anymore), in that case we put back the 
            // mapModeSettings with a free map mode as the active one.
            // Or when membership is changed which invalidates VIP features access
            if (mapModesSettings.ActiveMapMode.Editable && !_membershipLevelService.IsEnabled(Feature.CustomMapModes))
            {
                var mapModesSettingsCopy = mapModesSettings.DeepCloneByExpressionTrees();
                var freeMapMode = mapModesSettingsCopy.MapModes.FirstOrDefault(m => m.IsFree);
                // Unlike the server call elsewhere, this fallback is only stored locally.
                mapModesSettingsCopy.ActiveMapMode = freeMapMode.DeepCloneByExpressionTrees();

                TrackMapModeChanges(mapModesSettingsCopy);

                return mapModesSettingsCopy;
            }

            return mapModesSettings;
        }

        public async Task<bool> IsMapModeChanged(MapMode mapMode, CancellationToken cancellationToken)
        {
            var mapModesSettings = await GetMapModesSettings(cancellationToken);

            return IsMapModeChanged(mapModesSettings, mapMode);
        }

        /// <summary>
        /// This method is a workaround to allow the map mode to be reset when the user navigate away from the map
        /// without performing save or save as.
        /// </summary>
        public async Task<MapModesSettings> ResetActiveMapMode(CancellationToken cancellationToken)
        {
            var mapModesSettings = await GetMapModesSettings(cancellationToken);

            // Reloads the saved version of the active mode, dropping unsaved edits in the cached
            // instance.
            var activeMapMode = mapModesSettings.MapModes.FirstOrDefault(m => m.Id == mapModesSettings.ActiveMapMode.Id);

            SetActiveMapMode(mapModesSettings, activeMapMode);

            // Returns a clone while the cache keeps the reset instance.
            return mapModesSettings.DeepCloneByExpressionTrees();
        }

        public class MapModesLoadingException : Exception
        {
            public MapModesLoadingException(string message) : base(message)
            {
            }

            public MapModesLoadingException(string message, Exception innerException) : base(message, innerException)
            {
            }
        }

        private bool IsMapModeChanged(MapModesSettings mapModeSettings, MapMode mapMode)
        {
            var storedMapMode = mapModeSettings.MapModes.FirstOrDefault(m => m.Id == mapMode.Id);

            // Equality is MapMode.Equals; a missing stored mode counts as changed.
            return !mapMode.Equals(storedMapMode);
        }

        /// <summary>
        /// Every successful change goes through here so Preferences and the in-memory cache always
        /// hold the same instance.
        /// </summary>
        private void TrackMapModeChanges(MapModesSettings mapModesSettings)
        {
            _coreServices.Preferences.MapModesSettings = mapModesSettings;
            _mapModesSettings = mapModesSettings;
        }

        private void SetActiveMapMode(MapModesSettings mapModesSettings, MapMode mapMode)
        {
            mapModesSettings.ActiveMapMode = mapMode.DeepCloneByExpressionTrees();
        }

        /// <summary>
        /// Delete the invalid pins from mapMode because of the inherited from previous versions,
        /// caused by checking the old pins using Enum.Parse in the MapVisualizationProvider
        /// If the type of the pin in mapMode isn't in EntityType, the Pins contain the pin will be scanned
        /// and reset the Pins list by delete the invalid ones
        /// </summary>
        /// <param name="mapMode">the map mode need to be cleaned up</param>
        private void RemoveInvalidPinsFromMapModeIfAny(MapMode mapMode)
        {
            // Pins whose value is not a defined EntityType are dropped; the query is lazy and
            // reevaluated on each use.
            var invalidPins = mapMode.DataSettings.Pins.Where(p => !Enum.IsDefined(typeof(EntityType), p));

            if (invalidPins != null && invalidPins.Any())
            {
                // Materialized with ToArray before RemoveAllPins clears the source it reads from.
                var validPins = mapMode.DataSettings.Pins.Where(p => Enum.IsDefined(typeof(EntityType), p)).ToArray();
                mapMode.DataSettings.RemoveAllPins();
                mapMode.DataSettings.AddPins(validPins.ToArray());
            }
        }

        public void Clear()
        {
            // Renewing cancels every load linked to the previous token, so its result is discarded
            // instead of cached.
            _renewableCancellationTokenSource.Renew(CancellationToken.None);
            _mapModesSettings = null;
        }
    }
}
