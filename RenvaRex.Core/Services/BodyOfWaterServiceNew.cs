/*
 * Builds request paths for body-of-water endpoints and hands them to helpers inherited from
 * ApiService: GetData for single results, GetPaginatedData for paged lists and PostData for follow
 * changes. Each public method only composes a relative URI from its arguments and returns the
 * helper's task, so sending the request and producing the model are left to the base class. Paged
 * methods return a tuple of items and a pagination string, and their token argument is forwarded
 * unchanged to GetPaginatedData rather than written into the URI. The class keeps no state of its
 * own beyond what the base constructor receives.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.Catches;
using RenvaRex.Core.Models.FishSpecies;

namespace RenvaRex.Core.Services
{
    public class BodyOfWaterServiceNew : ApiService, IBodyOfWaterServiceNew
    {
        public BodyOfWaterServiceNew(
            INetworking networking,
            IRestService restService,
            IJsonService jsonService) : base(networking, restService, jsonService)
        {
        }

        /// <summary>
        /// numberOfItems and token are not written into the URI; they go to GetPaginatedData with
        /// it. Example: searchTerm "lake trout" is encoded as search=lake+trout, while latitude
        /// 59.33 prints as 59.33 even where the current culture would write 59,33.
        /// </summary>
        public Task<(IList<BodyOfWaterSummaryModel> items, string pagination)> SearchBodyOfWaterAsync(
            string searchTerm, double latitude, double longitude,
            int numberOfItems, string token, CancellationToken cancellationToken)
        {
            // Only the search term is URL-encoded; coordinates use the invariant culture so a dot
            // is always the decimal separator.
            var requestUri = $"bodyofwater/search?search={WebUtility.UrlEncode(searchTerm)}" +
                             $"&latitude={latitude.ToString(CultureInfo.InvariantCulture)}" +
                             $"&longitude={longitude.ToString(CultureInfo.InvariantCulture)}";

            return GetPaginatedData<IList<BodyOfWaterSummaryModel>>(requestUri, numberOfItems, token, cancellationToken);
        }

        public Task<IList<BodyOfWaterSummaryModel>> GetAllBodiesOfWaterInCoordinateAsync(double latitude,
            double longitude, int radius, CancellationToken cancellationToken)
        {
            // Unlike the search, this is a single unpaged request; radius is an int, so it is
            // interpolated directly without a culture argument.
            var requestUri =
                $"bodyofwater?latitude={latitude.ToString(CultureInfo.InvariantCulture)}" +
                $"&longitude={longitude.ToString(CultureInfo.InvariantCulture)}" +
                $"&radius={radius}";

            return GetData<IList<BodyOfWaterSummaryModel>>(requestUri, cancellationToken);
        }

        public Task<BodyOfWaterDetailModel> GetBodyOfWaterProfileAsync(string waterId, Coordinate coordinate,
            CancellationToken cancellationToken)
        {
            // The null-conditional operator makes both values null when coordinate is null, and
            // interpolation turns null into an empty string, so the request becomes
            // bodyofwater/{waterId}?new=true&latitude=&longitude= instead of throwing.
            var latitude = coordinate?.Latitude.ToString(CultureInfo.InvariantCulture);
            var longitude = coordinate?.Longitude.ToString(CultureInfo.InvariantCulture);

            // waterId is placed into the path as given, without encoding.
            var requestUri = $"bodyofwater/{waterId}?new=true" +
                             $"&latitude={latitude}" +
                             $"&longitude={longitude}";

            return GetData<BodyOfWaterDetailModel>(requestUri, cancellationToken);
        }

        /// <summary>
        /// Top and most-recent catches pass the id as a query parameter rather than a path segment,
        /// and the two methods differ only in endpoint name; EntityCatchesService calls both when
        /// the entity is a body of water.
        /// </summary>
        public Task<(IList<CatchSummaryModel> items, string pagination)> GetBodyOfWaterTopCatchesAsync(
            string waterId,
            int numberOfItems,
            string paginationToken,
            CancellationToken cancellationToken)
        {
            var requestUri = $"bodyofwater/TopCatches?id={waterId}";

            return GetPaginatedData<IList<CatchSummaryModel>>(requestUri, numberOfItems, paginationToken, cancellationToken);
        }

        public Task<(IList<CatchSummaryModel> items, string pagination)> GetBodyOfWaterMostRecentCatchesAsync(
            string waterId,
            int numberOfItems,
            string paginationToken,
            CancellationToken cancellationToken)
        {
            var requestUri = $"bodyofwater/MostRecentCatches?id={waterId}";

            return GetPaginatedData<IList<CatchSummaryModel>>(requestUri, numberOfItems, paginationToken, cancellationToken);
        }

        public Task<(IList<FishSpeciesSummaryModel> items, string pagination)> GetFishSpeciesForBodyOfWaterAsync(
            string waterId,
            int numberOfItems,
            string paginationToken,
            CancellationToken cancellationToken)
        {
            // Here the id is a path segment, unlike the catch endpoints above.
            var requestUri = $"bodyofwater/{waterId}/fishspecies";

            return GetPaginatedData<IList<FishSpeciesSummaryModel>>(requestUri, numberOfItems, paginationToken, cancellationToken);
        }

        public Task<BodyOfWaterSummaryModel> GeocodeBodyOfWaterAsync(double latitude, double longitude,
            CancellationToken cancellationToken)
        {
            var requestUri = $"bodyofwater/geocode?latitude={latitude.ToString(CultureInfo.InvariantCulture)}" +
                             $"&longitude={longitude.ToString(CultureInfo.InvariantCulture)}";

            return GetData<BodyOfWaterSummaryModel>(requestUri, cancellationToken);
        }

        /// <summary>
        /// This method awaits the helper instead of returning its task directly; the resulting
        /// tuple is the same.
        /// </summary>
        public async Task<(IList<AnglerSummaryModel> items, string pagination)> GetFollowers(string waterId, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            var requestUri = $"bodyofwater/{waterId}/followers";

            return await GetPaginatedData<IList<AnglerSummaryModel>>(requestUri, numberOfItems, paginationToken, cancellationToken);
        }

        public async Task<bool> ToggleFollowAsync(string waterId, bool followFlag, CancellationToken cancellationToken)
        {
            // followFlag true selects the unfollow endpoint and false selects follow, so callers
            // pass the current follow state, not the desired one: a followed water with id 42
            // posts to bodyofwater/42/unfollow.
            var followState = followFlag ? "unfollow" : "follow";

            // The body is an empty string; the endpoint alone carries the action, and the bool
            // result is whatever PostData returns.
            return await PostData<bool>($"bodyofwater/{waterId}/{followState}", string.Empty, cancellationToken);
        }
    }
}
