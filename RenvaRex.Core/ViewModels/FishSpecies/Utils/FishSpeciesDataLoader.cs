/*
 * Fetches fish species for the list screens and records recently used ones. GetMostCommonInRegion
 * caches the species found for a location in _commonInRegion, reusing them only while the filters,
 * follow flag and body of water are unchanged and the distance evaluator allows the cache. Search
 * passes through to the species service while carrying a search token between calls. Both methods
 * write the same filter fields, so a search with different water filters also drops the cached
 * regional list. Recently used entries are read and written through the recently used manager
 * under EntityType.FishSpecies.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Preferences;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.FishSpecies.Utils
{
    public class FishSpeciesDataLoader : IFishSpeciesDataLoader
    {
        IRecentlyUsedManager _recentlyUsedManager;
        IFishSpeciesService _fishSpeciesService;
        ICacheUsageEvaluatorFromDistance _cacheUsageEvaluatorFromDistance;
        ICoreServices _coreServices;

        /// <summary>
        /// Sent with every search and replaced by the token in each response; starts empty.
        /// </summary>
        string _searchToken = "";
        string _searchTerm;
        /// <summary>
        /// Last filters used, compared by WaterFiltersChanged; the constructor sets salt, fresh and
        /// game-fish from preferences, while brackish starts as true.
        /// </summary>
        bool _includeSaltWater = true;
        bool _includeFreshWater = true;
        bool _includeBrackishWater = true;
        bool _onlyGameFish = true;
        bool _includeFollowStatus;
        string _bodyOfWaterId;
        /// <summary>
        /// Regional list cached by GetMostCommonInRegion; null means the next call goes to the
        /// service.
        /// </summary>
        IList<FishSpeciesSummaryModel> _commonInRegion;

        public const string CACHE_KEY = "FishSpeciesList";

        public FishSpeciesDataLoader(ICoreServices coreServices,
            IRecentlyUsedManager recentlyUsedManage,
            IFishSpeciesService fishSpeciesService,
            ICacheUsageEvaluatorFromDistance cacheUsageEvaluatorFromDistance)
        {
            _recentlyUsedManager = recentlyUsedManage;
            _fishSpeciesService = fishSpeciesService;
            _cacheUsageEvaluatorFromDistance = cacheUsageEvaluatorFromDistance;
            _coreServices = coreServices;
            _includeSaltWater = _coreServices.Preferences.IncludeSaltWater;
            _includeFreshWater = _coreServices.Preferences.IncludeFreshWater;
            _onlyGameFish = _coreServices.Preferences.OnlyGamefish;
        }

        public bool IsRecentlyUsed(string id)
        {
            // Looks for the Id among the entries the manager returns for a count of 100.
            var recentlyUsed = _recentlyUsedManager.Get(EntityType.FishSpecies, 100);
            return recentlyUsed?.Any(f => f.Id == id) == true;
        }

        public IList<RecentlyUsedEntity> GetRecentlyUsed(int numberOfItems)
        {
            return _recentlyUsedManager.Get(EntityType.FishSpecies, numberOfItems);
        }

        public async Task<IList<FishSpeciesSummaryModel>> GetMostCommonInRegion(bool includeSaltWater, bool includeFreshWater, bool includeBrackishWater, bool onlyGameFish, Coordinate location, bool includeFollowStatus, string bodyOfWaterId, CancellationToken cancellationToken)
        {
            // A null location is rejected before any stored state changes.
            if (location == null)
            {
                throw new ArgumentNullException(nameof(location));
            }
            // Any difference in water filters, follow flag or body of water invalidates the cache.
            // Example: cached with only salt water, a call that also includes fresh water clears
            // _commonInRegion and goes to the service even if the location did not move.
            bool searchParametersChanged = WaterFiltersChanged(includeSaltWater, includeFreshWater, includeBrackishWater, onlyGameFish) ||
                 _includeFollowStatus != includeFollowStatus ||
                 _bodyOfWaterId != bodyOfWaterId;

            if (searchParametersChanged)
            {
                _commonInRegion = null;
            }

            // The new parameters are stored before the cache check, so the next call compares
            // against this one.
            _includeFollowStatus = includeFollowStatus;
            _bodyOfWaterId = bodyOfWaterId;
            _includeSaltWater = includeSaltWater;
            _includeFreshWater = includeFreshWater;
            _includeBrackishWater = includeBrackishWater;
            _onlyGameFish = onlyGameFish;
            IList<FishSpeciesSummaryModel> fishSpeciesList = null;
            // Reuse needs unchanged parameters and the distance evaluator's approval for this
            // location; the cached list can still be null, which falls through to a request.
            if (location != null && !searchParametersChanged && (await _cacheUsageEvaluatorFromDistance.ShouldUseCacheForFishSpeciesAsync(location)))
            {
                fishSpeciesList = _commonInRegion;
            }

            if (fishSpeciesList == null)
            {
                // Offline with no usable cache throws NoNetworkConnectionException.
                if (!_coreServices.Networking.IsInternetConnected)
                {
                    throw new NoNetworkConnectionException(Strings.NoNetworkMessage);
                }

                // This empty list is what is returned when the service succeeds with no species or
                // reports a status other than Failed; such a result is not cached.
                fishSpeciesList = new System.Collections.ObjectModel.ObservableCollection<FishSpeciesSummaryModel>();

                var result = await _fishSpeciesService.GetSpeciesByLocation(includeSaltWater,
                                                                          includeFreshWater,
                                                                          includeBrackishWater,
                                                                          onlyGameFish,
                                                                          location.Latitude,
                                                                          location.Longitude,
                                                                          includeFollowStatus,
                                                                          bodyOfWaterId,
                                                                          cancellationToken).ConfigureAwait(false);

                if (result.Status == ResponseStatus.Success && result.Result.Count > 0)
                {
                    fishSpeciesList = result.Result;
                    _commonInRegion = fishSpeciesList;
                    foreach (var item in fishSpeciesList)
                    {
                        // Every returned item ends up with a non-null ReviewSummary.
                        if (item.ReviewSummary == null)
                        {
                            item.ReviewSummary = new Models.Reviews.ReviewSummary();
                        }
                    }
                }
                else if (result.Status == ResponseStatus.Failed)
                {
                    // A failed response surfaces its error message as a plain Exception.
                    throw new Exception(result.ErrorMessage);
                }
            }
            // The location is stored after both cache hits and service calls; this line is not
            // reached when an exception is thrown.
            await _cacheUsageEvaluatorFromDistance.StoreCurrentCoordenatesForFishSpeciesAsync(location);
            return fishSpeciesList;
        }

        public Task AddRecentlyUsed(string Id, string title, string subtitle, Media photo, CancellationToken cancellationToken)
        {
            // Runs synchronously; the token is unused and the returned task is already complete.
            _recentlyUsedManager.Add(Id, title, subtitle, photo, EntityType.FishSpecies);
            return Task.FromResult(0);
        }

        public async Task<(IList<FishSpeciesSummaryModel> fishspecies, string nextPaginationToken)> Search(string searchTerm, bool includeSaltWater, bool includeFreshWater, bool includeBrackishWater, bool onlyGameFish, Coordinate location, bool includeFollowStatus, string bodyOfWaterId, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            // Unlike GetMostCommonInRegion, a search offline always throws and never falls back to
            // cached data.
            if (!_coreServices.Networking.IsInternetConnected)
            {
                throw new NoNetworkConnectionException(Strings.Common_NoNetwork);
            }
            _searchTerm = searchTerm;
            // The filters stored here are the ones GetMostCommonInRegion compares with, so the
            // region list cached under other filters is dropped.
            if (WaterFiltersChanged(includeSaltWater, includeFreshWater, includeBrackishWater, onlyGameFish))
            {
                _commonInRegion = null;
            }

            _includeSaltWater = includeSaltWater;
            _includeFreshWater = includeFreshWater;
            _includeBrackishWater = includeBrackishWater;
            _onlyGameFish = onlyGameFish;

            // The user id comes from preferences and the previous search token is sent along;
            // follow-status and body-of-water values do not affect the regional cache here.
            var (result, nextPageToken) = await _fishSpeciesService.Search(searchTerm, _coreServices.Preferences.UserId,
                                                                   includeSaltWater, includeFreshWater, includeBrackishWater, onlyGameFish, location,
                                                                    includeFollowStatus, bodyOfWaterId, numberOfItems, paginationToken, _searchToken, cancellationToken);

            // The token from this response is sent with the next call.
            _searchToken = result.SearchToken;

            return (result.Result, nextPageToken);
        }

        /// <summary>
        /// Compares only the four water and game-fish flags with the stored ones.
        /// </summary>
        private bool WaterFiltersChanged(bool includeSaltWater, bool includeFreshWater, bool includeBrackishWater, bool onlyGameFish) =>
            _includeSaltWater != includeSaltWater ||
            _includeFreshWater != includeFreshWater ||
            _includeBrackishWater != includeBrackishWater ||
            _onlyGameFish != onlyGameFish;

        public async Task TryUpdateFollowStatus(string id, bool isFollowing)
        {
            // Updates the follow flag in place on the cached regional model, if present; search
            // results are not touched.
            var fs = _commonInRegion?.FirstOrDefault(f => f.Id == id);
            if (fs != null)
            {
                fs.IsFollowing = isFollowing;
            }
        }
    }
}
