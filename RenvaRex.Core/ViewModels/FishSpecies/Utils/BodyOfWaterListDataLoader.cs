/*
 * Forwards body-of-water searches and bounding-box lookups to the body of water service and
 * returns its page of results together with a token string. When offline, Search throws a
 * NoNetworkConnectionException before calling the service. Follow-state changes are written,
 * matched by Id, into the models of a held region list.
 */
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.BodyofWater.Utils;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.FishSpecies.Utils
{
    /// <summary>
    /// Pass-through to the body of water service. Only Search checks connectivity first.
    /// </summary>
    public class BodyOfWaterListDataLoader : IBodyOfWaterListDataLoader
    {
        /// <summary>
        /// Handles both lookups; set once in the constructor.
        /// </summary>
        IBodyOfWaterService _bodyOfWaterService;
        /// <summary>
        /// Used only for the connectivity check in Search.
        /// </summary>
        ICoreServices _coreServices;

        /// <summary>
        /// Holds the region models whose IsFollowing is changed in place.
        /// </summary>
        ObservableCollection<BodyOfWaterSummaryModel> _commonInRegion;

        public BodyOfWaterListDataLoader(ICoreServices coreServices,
            IRecentlyUsedManager recentlyUsedManage,
            IBodyOfWaterService bodyOfWaterService)
        {
            _bodyOfWaterService = bodyOfWaterService;
            _coreServices = coreServices;
        }

        /// <summary>
        /// Awaits the service and returns its tuple as is, so the token string comes straight from
        /// the service.
        /// </summary>
        public async Task<(IList<BodyOfWaterSummaryModel>, string)> Search(string searchTerm, Coordinate location, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            if (!_coreServices.Networking.IsInternetConnected)
            {
                // Thrown before any request is made.
                throw new NoNetworkConnectionException(Strings.Common_NoNetwork);
            }
            
            // location is dereferenced, so it must not be null.
            return await _bodyOfWaterService.SearchBodyOfWaterAsync(searchTerm, location.Latitude, location.Longitude, numberOfItems, paginationToken, cancellationToken);
        }

        /// <summary>
        /// The method has no await, so it finishes synchronously.
        /// </summary>
        public async Task TryUpdateFollowStatus(string id, bool isFollowing)
        {
            // Only items in _commonInRegion are updated. While it is null, this does nothing.
            var fs = _commonInRegion?.FirstOrDefault(f => f.Id == id);
            if (fs != null)
            {
                // Sets the flag on the held model object, so anything holding the same instance
                // sees the change.
                fs.IsFollowing = isFollowing;
            }
        }

        public Task<(IList<BodyOfWaterMapItemDetail>, string)> GetBodyOfWaterByBoundingBox(MapRegion mapRegion, Coordinate myLocation, IList<string> fishSpecies, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            // No connectivity check here; errors come from the service.
            return _bodyOfWaterService.GetBodyOfWaterByBoundingBox(mapRegion, myLocation, fishSpecies, numberOfItems,paginationToken, cancellationToken);
        }
    }
}
