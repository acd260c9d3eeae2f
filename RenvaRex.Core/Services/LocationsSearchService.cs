/*
 * Builds one location search URL from the search text, tag and search token, adds the visible
 * region's corners and the user's position when they are given, and fetches one page through the
 * REST service's paginated GET. The page comes back with the pagination token read from the
 * response headers, which the caller passes in again as paginationToken for the next page.
 */
using System.Globalization;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Text search of map locations on the search API, near the user and inside the visible
    /// region, in the style of the group and page searches.
    /// </summary>
    public class LocationsSearchService : BaseRestApiService, ILocationsSearchService
    {
        public LocationsSearchService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
            : base(networking, restApiService, jsonService) { }

        public async Task<(JResponse<MapSearchResult>, string)> Search(string searchTerm, string tag, MapRegion mapRegion, Coordinate myLocation, string userId,
            int numberOfItems, string paginationToken, string searchToken, CancellationToken cancellationToken)
        {
            var url = $"{EndpointUrl.SEARCH_API_FA}location/search?searchText={WebUtility.UrlEncode(searchTerm)}&userId={userId}&numberOfItems={numberOfItems}" +
                $"&tag={WebUtility.UrlEncode(tag)}&searchToken={WebUtility.UrlEncode(searchToken)}";

            if (mapRegion != null)
            {
                // Without a region these four corner parameters are left out of the query.
                url += $"&lat1={Format(mapRegion.Lat1)}&long1={Format(mapRegion.Long1)}&lat2={Format(mapRegion.Lat2)}&long2={Format(mapRegion.Long2)}";
            }

            if (myLocation != null)
            {
                url += $"&latitude={Format(myLocation.Latitude)}&longitude={Format(myLocation.Longitude)}";
            }

            var (result, headers) = await _restApiService.GetPaginated<JResponse<MapSearchResult>>(url, numberOfItems, paginationToken: paginationToken, cancellationToken: cancellationToken);

            return (result, headers.PaginationToken);
        }

        /// <summary>
        /// Invariant culture keeps the decimal point a dot, so 59.91 is sent as "59.91" and not
        /// "59,91" on a device set to a comma locale.
        /// </summary>
        private static string Format(double value) => value.ToString(CultureInfo.InvariantCulture);
    }
}
