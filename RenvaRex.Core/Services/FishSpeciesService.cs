/*
 * Builds query strings for the species endpoints and hands them to IRestService through the
 * ApiService helpers. The location lookup, profiles, waters and follow calls use relative routes,
 * while Search alone prefixes EndpointUrl.SEARCH_API_FA. Doubles pass through Format so
 * coordinates use a dot in every culture, and null inputs become empty query values.
 * GetSpeciesByLocation returns the raw task, Search goes through Request, and the rest go through
 * GetData, GetPaginatedData or PostData.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Client for the fish species endpoints of the screens, on the routes of
    /// FishSpeciesServiceNew, with the brackish water flag beside the salt and fresh water ones.
    /// Search goes to the search API.
    /// </summary>
    public class FishSpeciesService : ApiService, IFishSpeciesService
    {
        public FishSpeciesService(
            INetworking networking,
            IRestService restService,
            IJsonService jsonService) : base(networking, restService, jsonService)
        {
        }

        /// <summary>
        /// Returns the raw response, so the caller checks Status itself.
        /// </summary>
        public Task<JResponse<IList<FishSpeciesSummaryModel>>> GetSpeciesByLocation(bool saltWater, bool freshWater, bool brackishWater, bool onlyGameFish, double latitude, double longitude,
            bool includeFollowStatus, string bodyOfWaterId, CancellationToken cancellationToken)
        {
            // Booleans print as True or False and a null id as empty text. For example,
            // saltWater=true, latitude 47.5 and no bodyOfWaterId give saltWater=True,
            // latitude=47.5 and a bare bodyOfWaterId=.
            var requestUri = $"FishSpeciesByUserLocation?saltWater={saltWater}&freshWater={freshWater}&brackishWater={brackishWater}&onlyGameFish={onlyGameFish}" +
                $"&latitude={Format(latitude)}&longitude={Format(longitude)}" +
                $"&includeFollowStatus={includeFollowStatus}&bodyOfWaterId={bodyOfWaterId}";

            // Unlike Search, no Request wrapper is applied; the rest service's task is returned as
            // is.
            return _restService.GetRequestWithAuthorization<IList<FishSpeciesSummaryModel>>(requestUri, cancellationToken);
        }

        /// <summary>
        /// The response carries the search token for the next search; the second value is the
        /// token of the next page. A failed response throws ApiServiceException.
        /// </summary>
        public async Task<(JResponse<IList<FishSpeciesSummaryModel>>, string)> Search(string searchTerm, string userId, bool saltWater, bool freshWater, bool brackishWater, bool onlyGameFish,
            Coordinate location, bool includeFollowStatus, string bodyOfWaterId, int numberOfItems, string paginationToken, string searchToken, CancellationToken cancellationToken)
        {
            // The free text and both tokens are URL-encoded, so a term like "bass & pike" stays
            // one value. A null token encodes to null, and a null location gives the empty values
            // latitude=&longitude=.
            var requestUri = $"{EndpointUrl.SEARCH_API_FA}fishSpecies/search?searchText={WebUtility.UrlEncode(searchTerm)}&userId={userId}" +
                $"&saltWater={saltWater}&freshWater={freshWater}&brackishWater={brackishWater}&onlyGameFish={onlyGameFish}" +
                $"&latitude={Format(location?.Latitude)}&longitude={Format(location?.Longitude)}" +
                $"&includeFollowStatus={includeFollowStatus}&bodyOfWaterId={bodyOfWaterId}&searchToken={WebUtility.UrlEncode(searchToken)}" +
                $"&token={WebUtility.UrlEncode(paginationToken)}&numberOfItems={numberOfItems}";

            var response = await Request(() => _restService.GetRequestWithAuthorization<IList<FishSpeciesSummaryModel>>(requestUri, cancellationToken));

            // The whole response is returned as well, so its Token is available both inside it and
            // as the second value.
            return (response, response.Token);
        }

        public Task<FishSpeciesDetailModel> GetFishSpeciesProfileAsync(string fishSpeciesId, CancellationToken cancellationToken)
        {
            return GetData<FishSpeciesDetailModel>($"FishSpecies/{fishSpeciesId}", cancellationToken);
        }

        public Task<FishSpeciesDetailModel> GetFishSpeciesProfileByNameAsync(string name, CancellationToken cancellationToken)
        {
            // The name is encoded, so a space becomes + and a slash %2F, which keeps the name in
            // one path segment.
            return GetData<FishSpeciesDetailModel>($"FishSpecies/name/{WebUtility.UrlEncode(name)}", cancellationToken);
        }

        public async Task<(IList<BodyOfWaterSummaryModel>, string)> GetBodiesOfWaterForFishSpeciesAsync(string fishSpeciesId, int numberOfItems, Coordinate location, string token, CancellationToken cancellationToken)
        {
            // Only the coordinates are in this query; the page size and token are passed to
            // GetPaginatedData separately.
            var requestUri = $"fishspecies/{fishSpeciesId}/bodyofwaters?latitude={Format(location?.Latitude)}&longitude={Format(location?.Longitude)}";

            return await GetPaginatedData<IList<BodyOfWaterSummaryModel>>(requestUri, numberOfItems, token, cancellationToken);
        }

        public async Task<bool> ToggleFollowAsync(string fishSpeciesId, bool followFlag, CancellationToken cancellationToken)
        {
            // followFlag=true sends unfollow and false sends follow, so the flag is the state
            // being left. For fishSpeciesId 12, true posts to fishspecies/12/unfollow.
            var followState = followFlag ? "unfollow" : "follow";

            return await PostData<bool>($"fishspecies/{fishSpeciesId}/{followState}", string.Empty, cancellationToken);
        }

        /// <summary>
        /// Invariant culture; empty for a missing value.
        /// </summary>
        private static string Format(double? value) => value?.ToString(CultureInfo.InvariantCulture);
    }
}
