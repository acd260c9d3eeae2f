/*
 * Builds relative request URIs for body-of-water lookups and passes them to the inherited GetData,
 * GetPaginatedData and PostData helpers; the class itself holds no state. Every coordinate goes
 * through Format, so numbers print the same whatever the device culture. LocationQuery appends the
 * caller's position only when there is one, and the caller picks "?" or "&" depending on whether
 * the route already has a query. Paged calls forward the page size and the token from the previous
 * page, and they return the token for the next page with the items.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Client for the body of water endpoints of the screens, on the "bodyofwater/..." routes of
    /// BodyOfWaterServiceNew. Paged lists return the items together with the token for the next
    /// page; coordinates use the invariant culture.
    /// </summary>
    public class BodyOfWaterService : ApiService, IBodyOfWaterService
    {
        public BodyOfWaterService(
            INetworking networking,
            IRestService restService,
            IJsonService jsonService) : base(networking, restService, jsonService)
        {
        }

        [Obsolete("This is not used at all, but deleting it will require a lot of changes to fully remove.")]
        public async Task<(IList<BodyOfWaterSummaryModel> bodies, string paginationToken)> SearchBodyOfWaterAsync(string searchTerm, double lat, double lon, int numberOfItems, string token, CancellationToken cancellationToken)
        {
            var requestUri = $"bodyofwater/search?search={WebUtility.UrlEncode(searchTerm)}&latitude={Format(lat)}&longitude={Format(lon)}";

            return await GetPaginatedData<IList<BodyOfWaterSummaryModel>>(requestUri, numberOfItems, token, cancellationToken);
        }

        /// <summary>
        /// One fishSpeciesId argument per species narrows the waters to those holding them.
        /// </summary>
        public async Task<(IList<BodyOfWaterMapItemDetail> bodies, string paginationToken)> GetBodyOfWaterByBoundingBox(MapRegion mapRegion, Coordinate myLocation, IList<string> fishSpecies, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            // Each species id becomes its own URL-encoded "&fishSpeciesId=" argument, so ["a",
            // "b"] gives "&fishSpeciesId=a&fishSpeciesId=b". A null or empty list adds nothing,
            // which leaves only the box and the optional location.
            var species = string.Concat((fishSpecies ?? new List<string>()).Select(id => $"&fishSpeciesId={WebUtility.UrlEncode(id)}"));
            // The two corner points of the map region form the box. The box arguments have already
            // opened the query with "?", so the location joins with "&" and the species arguments
            // come last.
            var requestUri = $"bodyofwater/boundingbox?lat1={Format(mapRegion.Lat1)}&long1={Format(mapRegion.Long1)}&lat2={Format(mapRegion.Lat2)}&long2={Format(mapRegion.Long2)}" +
                             $"{LocationQuery(myLocation, "&")}{species}";

            return await GetPaginatedData<IList<BodyOfWaterMapItemDetail>>(requestUri, numberOfItems, paginationToken, cancellationToken);
        }

        public async Task<(IList<BodyOfWaterSummaryModel> bodyOfWaters, string paginationToken)> GetNearbyWatersAsync(string waterId, int numberOfItems, Coordinate location, string token, CancellationToken cancellationToken)
        {
            // This route has no query of its own, so the location, when given, opens it with "?".
            // Without a location the URI is just the path.
            var requestUri = $"bodyofwater/{waterId}/nearby{LocationQuery(location, "?")}";

            return await GetPaginatedData<IList<BodyOfWaterSummaryModel>>(requestUri, numberOfItems, token, cancellationToken);
        }

        public async Task<(IList<BodyOfWaterPlace> groups, string paginationToken)> GetUnderwaterStructures(string waterId, Coordinate myLocation, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            // Same pattern as the nearby route: the water id goes in the path and the location is
            // an optional query.
            var requestUri = $"bodyofwater/{waterId}/underwaterstructures{LocationQuery(myLocation, "?")}";

            return await GetPaginatedData<IList<BodyOfWaterPlace>>(requestUri, numberOfItems, paginationToken, cancellationToken);
        }

        public async Task<(IList<BodyOfWaterPlace> groups, string paginationToken)> GetAccessPoints(string waterId, Coordinate myLocation, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            // Access points follow the same scheme as underwater structures and differ only in the
            // last path segment.
            var requestUri = $"bodyofwater/{waterId}/accesspoints{LocationQuery(myLocation, "?")}";

            return await GetPaginatedData<IList<BodyOfWaterPlace>>(requestUri, numberOfItems, paginationToken, cancellationToken);
        }

        public Task<BodyOfWaterDetailModel> GetBodyOfWaterProfileAsync(string waterId, Coordinate coordinate, CancellationToken cancellationToken)
        {
            // "new=true" already opens the query, so the optional location is appended with "&"
            // rather than "?".
            var requestUri = $"bodyofwater/{waterId}?new=true{LocationQuery(coordinate, "&")}";

            return GetData<BodyOfWaterDetailModel>(requestUri, cancellationToken);
        }

        public async Task<(IList<FishSpeciesSummaryModel> species, string paginationToken)> GetFishSpeciesForBodyOfWaterAsync(string waterId, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            // There is no location or filter here: the water id in the path and the paging
            // arguments are all that select the species.
            var requestUri = $"bodyofwater/{waterId}/fishspecies";

            return await GetPaginatedData<IList<FishSpeciesSummaryModel>>(requestUri, numberOfItems, paginationToken, cancellationToken);
        }

        public Task<BodyOfWaterSummaryModel> GeocodeBodyOfWaterAsync(double latitude, double longitude, CancellationToken cancellationToken)
        {
            // The coordinates are required and are formatted like every other coordinate, so no
            // location helper is involved.
            var requestUri = $"bodyofwater/geocode?latitude={Format(latitude)}&longitude={Format(longitude)}";

            return GetData<BodyOfWaterSummaryModel>(requestUri, cancellationToken);
        }

        /// <summary>
        /// followFlag is the current state: true unfollows and false follows.
        /// </summary>
        public async Task<bool> ToggleFollowAsync(string waterId, bool followFlag, CancellationToken cancellationToken)
        {
            var followState = followFlag ? "unfollow" : "follow";

            // The action is the last path segment, and the body is an empty string.
            return await PostData<bool>($"bodyofwater/{waterId}/{followState}", string.Empty, cancellationToken);
        }

        /// <summary>
        /// The outline of the water as the server stores it (GeoJSON text).
        /// </summary>
        public Task<string> GetGeography(string id, CancellationToken cancellationToken)
        {
            // There is no paging and no location; the id goes in the path, and the result is read
            // as a plain string.
            return GetData<string>($"bodyofwater/{id}/geography", cancellationToken);
        }

        /// <summary>
        /// Latitude and longitude arguments after the separator; nothing without a location.
        /// </summary>
        private static string LocationQuery(Coordinate location, string separator) =>
            location == null ? string.Empty : $"{separator}latitude={Format(location.Latitude)}&longitude={Format(location.Longitude)}";

        /// <summary>
        /// The invariant culture keeps a dot as the decimal separator, so 12.5 becomes "12.5" even
        /// where the device culture writes "12,5". Otherwise the comma would end up inside the
        /// query value.
        /// </summary>
        private static string Format(double value) => value.ToString(CultureInfo.InvariantCulture);
    }
}
