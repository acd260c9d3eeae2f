/*
 * Builds request URIs for fish-species endpoints and sends them through ApiService helpers:
 * GetData for a profile, GetPaginatedData for paged lists and PostData to follow or unfollow.
 * GetSpeciesByLocation differs by calling the rest service directly and returning its JResponse
 * wrapper rather than a bare model. Coordinates are formatted with the invariant culture
 * throughout, and a null Coordinate argument produces empty latitude and longitude values instead
 * of an exception. Pagination tokens are forwarded to GetPaginatedData rather than written into
 * the URI.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.Catches;
using RenvaRex.Core.Models.FishSpecies;

namespace RenvaRex.Core.Services
{
    public class FishSpeciesServiceNew : ApiService, IFishSpeciesServiceNew
    {
        public FishSpeciesServiceNew(
            INetworking networking,
            IRestService restService,
            IJsonService jsonService) : base(networking, restService, jsonService)
        {
        }

        public Task<(IList<BodyOfWaterSummaryModel> items, string pagination)> GetBodiesOfWaterForFishSpeciesAsync(
            string fishSpeciesId,
            int numberOfItems,
            Coordinate location,
            string token,
            CancellationToken cancellationToken)
        {
            // With location null both ?. expressions yield null, which interpolates as empty,
            // giving a query of latitude=&longitude=.
            var requestUri =
                $"fishspecies/{fishSpeciesId}/bodyofwaters?latitude={location?.Latitude.ToString(CultureInfo.InvariantCulture)}" +
                $"&longitude={location?.Longitude.ToString(CultureInfo.InvariantCulture)}";

            return GetPaginatedData<IList<BodyOfWaterSummaryModel>>(requestUri, numberOfItems, token, cancellationToken);
        }

        public async Task<JResponse<ObservableCollection<FishSpeciesSummaryModel>>> GetSpeciesByLocation(
            bool saltWater, bool freshWater, bool onlyGameFish, double latitude, double longitude,
            bool includeFollowStatus, string bodyOfWaterId,
            CancellationToken cancellationToken)
        {
            // Booleans interpolate through bool.ToString, so the query holds True or False with a
            // capital letter; a null bodyOfWaterId leaves that value empty.
            var requestUri = $"FishSpeciesByUserLocation?&saltWater={saltWater}&freshWater={freshWater}&onlyGameFish={onlyGameFish}" +
                $"&latitude={latitude.ToString(CultureInfo.InvariantCulture)}&longitude={longitude.ToString(CultureInfo.InvariantCulture)}" +
                $"&includeFollowStatus={includeFollowStatus}&bodyOfWaterId={bodyOfWaterId}";

            // This goes straight to the injected rest service rather than GetData, so the caller
            // receives the JResponse wrapper and must inspect it itself.
            return await _restService.GetRequestWithAuthorization<ObservableCollection<FishSpeciesSummaryModel>>(requestUri, cancellationToken);
        }

        public Task<FishSpeciesDetailModel> GetFishSpeciesProfileAsync(string fishSpeciesId,
            CancellationToken cancellationToken)
        {
            var requestUri = $"FishSpecies/{fishSpeciesId}";

            return GetData<FishSpeciesDetailModel>(requestUri, cancellationToken);
        }

        public Task<(IList<CatchSummaryModel> items, string pagination)> GetFishSpeciesMostRecentCatchesAsync(string fishSpeciesId, int numberOfItems, string token, CancellationToken cancellationToken)
        {
            // Called by EntityCatchesService for fish-species entities; the id goes in the query,
            // matching the body-of-water catch endpoints.
            var requestUri = $"FishSpecies/MostRecentCatches?id={fishSpeciesId}";

            return GetPaginatedData<IList<CatchSummaryModel>>(requestUri, numberOfItems, token, cancellationToken);
        }

        public Task<(IList<CatchSummaryModel> items, string pagination)> GetFishSpeciesTopCatchesAsync(
            string fishSpeciesId,
            int numberOfItems,
            string token,
            CancellationToken cancellationToken)
        {
            var requestUri = $"FishSpecies/TopCatches?id={fishSpeciesId}";

            return GetPaginatedData<IList<CatchSummaryModel>>(requestUri, numberOfItems, token, cancellationToken);
        }

        /// <summary>
        /// The address is absolute and points to a separate search host, while every other method
        /// here uses a relative path. searchToken is written into the query, whereas
        /// paginationToken goes to GetPaginatedData; the two are separate values.
        /// </summary>
        public Task<(IList<FishSpeciesSummaryModel> items, string pagination)> SearchAsync(string searchTerm,
            string userId, bool saltWater, bool freshWater, bool onlyGameFish, Coordinate location,
            bool includeFollowStatus, string bodyOfWaterId, int numberOfItems, string paginationToken, string searchToken,
            CancellationToken cancellationToken)
        {
            // Only searchTerm is URL-encoded; the other values are inserted as they are.
            var requestUri = $"{"https://searchapi.example/"}fishSpecies/search?searchText={WebUtility.UrlEncode(searchTerm)}" +
                        $"&userId={userId}" +
                        $"&saltWater={saltWater}" +
                        $"&freshWater={freshWater}" +
                        $"&onlyGameFish={onlyGameFish}&latitude={location?.Latitude.ToString(CultureInfo.InvariantCulture)}" +
                        $"&longitude={location?.Longitude.ToString(CultureInfo.InvariantCulture)}" +
                        $"&includeFollowStatus={includeFollowStatus}" +
                        $"&bodyOfWaterId={bodyOfWaterId}" +
                        $"&searchToken={searchToken}";

            return GetPaginatedData<IList<FishSpeciesSummaryModel>>(requestUri, numberOfItems, paginationToken, cancellationToken);
        }

        public async Task<bool> ToggleFollowAsync(string fishSpeciesId, bool followFlag, CancellationToken cancellationToken)
        {
            // Same mapping as the body-of-water service: followFlag true posts to unfollow and
            // false to follow, with an empty body.
            var followState = followFlag ? "unfollow" : "follow";

            var requestUri = $"fishspecies/{fishSpeciesId}/{followState}";

            return await PostData<bool>(requestUri, string.Empty, cancellationToken);
        }
    }
}
