/*
 * Passes most tackle gear calls straight to the injected API client, either returning its task or
 * awaiting it and returning the same result, so the result tuples reach callers unchanged. Top
 * lures and custom gear deletion are the only calls that build their own URLs. Top lures go from
 * the TACKLE_API base and deletion from the REST base in ApiUrls, both through the inherited
 * _restApiService with its bool flag set to true. Neither of these two adds error handling, so
 * failures of the REST service reach the caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Configuration;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Tackle gear calls of the screens. The catalogue, tackle box, custom gear and setup calls go
    /// through the tackle gear API client (ITackleGearServiceNew); the top lures and the deletion
    /// of custom gear are sent here, on the same routes.
    /// </summary>
    public class TackleGearService : BaseRestApiService, ITackleGearService
    {
        /// <summary>
        /// Base of the top lures request only; it ends with a slash, so the route is appended
        /// without one.
        /// </summary>
        private const string TACKLE_API = "https://general.tackle.example/api/v1.0/";

        /// <summary>
        /// Set once in the constructor and not checked there; every pass-through method below
        /// depends on it.
        /// </summary>
        private readonly ITackleGearServiceNew _tackleGearApi;

        public TackleGearService(INetworking networking, IRestApiService restApiService, IJsonService jsonService, ITackleGearServiceNew tackleGearApi)
            : base(networking, restApiService, jsonService)
        {
            _tackleGearApi = tackleGearApi;
        }

        /// <summary>
        /// Awaits the client and returns its tuple as is; categoryId null and searchTerm null are
        /// handed on, not replaced.
        /// </summary>
        public async Task<(IList<TackleGearManufacturer>, string)> GetManufacturers(int? categoryId, int pageSize, string paginationToken, CancellationToken cancellationToken, string searchTerm = null)
        {
            return await _tackleGearApi.GetManufacturers(categoryId, pageSize, paginationToken, cancellationToken, searchTerm);
        }

        /// <summary>
        /// Not async: the client's task is returned directly, so an exception the client throws
        /// before returning a task reaches the caller at this call, not at its await.
        /// </summary>
        public Task<TackleGearManufacturer> GetManufacturerByNameIfExists(string brandName, CancellationToken cancellationToken)
        {
            return _tackleGearApi.GetManufacturerByNameIfExists(brandName, cancellationToken);
        }

        /// <summary>
        /// Optional filters are forwarded in the same order; none of them is checked or combined
        /// here.
        /// </summary>
        public async Task<(IList<TackleProductGroup>, string)> GetProductGroups(int categoryId, int numberOfItems, string paginationToken = null, string manufacturerName = null,
            string manufacturerId = null, string searchTerm = null, CancellationToken cancellationToken = default)
        {
            return await _tackleGearApi.GetProductGroups(categoryId, numberOfItems, paginationToken, manufacturerName, manufacturerId, searchTerm, cancellationToken);
        }

        /// <summary>
        /// Forwards to GetModelsForProductGroup; the arguments keep their order, with categoryId
        /// after the cancellation token.
        /// </summary>
        public async Task<(IList<TackleGearProductSummary>, string)> GetProducts(int numberOfItems, string paginationToken, CancellationToken cancellationToken, int categoryId,
            string productGroupId = null, string productGroupName = null, string manufacturerName = null, string manufacturerId = null)
        {
            return await _tackleGearApi.GetModelsForProductGroup(numberOfItems, paginationToken, cancellationToken, categoryId, productGroupId, productGroupName, manufacturerName, manufacturerId);
        }

        /// <summary>
        /// Like GetManufacturerByNameIfExists, this returns the client's task without awaiting it.
        /// </summary>
        public Task<(TackleGearSearchResult, string)> Search(string searchTerm, string userId, int numberOfItems, IList<int> categoryIds, CancellationToken cancellationToken,
            string productGroupName = null, string manufacturerName = null, string paginationToken = null)
        {
            return _tackleGearApi.Search(searchTerm, userId, numberOfItems, categoryIds, cancellationToken, productGroupName, manufacturerName, paginationToken);
        }

        /// <summary>
        /// Awaited pass-through keyed by productId.
        /// </summary>
        public async Task<(IList<FishSpeciesSummaryModel>, string)> GetTackleGearFishSpecies(string productId, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            return await _tackleGearApi.GetTackleGearFishSpecies(productId, numberOfItems, paginationToken, cancellationToken);
        }

        /// <summary>
        /// One fishSpeciesId pair per species, e.g. "?fishSpeciesId=12&amp;fishSpeciesId=40".
        /// </summary>
        public async Task<IList<TackleGearProduct>> GetTopLuresForFishSpecies(IEnumerable<string> fishSpeciesIds, CancellationToken cancellationToken)
        {
            // A null sequence becomes an empty query. For example, ids "12" and "a b" give
            // "fishSpeciesId=12&fishSpeciesId=a+b", because WebUtility.UrlEncode writes a space as
            // a plus sign.
            var query = string.Join("&", (fishSpeciesIds ?? Enumerable.Empty<string>()).Select(id => $"fishSpeciesId={WebUtility.UrlEncode(id)}"));
            // With no ids the URL ends in "toplures?" with nothing after it.
            var url = $"{TACKLE_API}tacklegear/products/toplures?{query}";
            // Only the deserialized list is kept; the second item of the service's tuple is
            // dropped.
            var (products, _) = await _restApiService.Get<List<TackleGearProduct>>(url, null, true, cancellationToken);

            // A null body becomes an empty list, so callers get no null from this method.
            return products ?? new List<TackleGearProduct>();
        }

        public async Task<(IList<UserTackleBoxSummaryModel>, string)> GetMyTackleBox(string userId, int? categoryId, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            return await _tackleGearApi.GetMyTackleBox(userId, categoryId, numberOfItems, paginationToken, cancellationToken);
        }

        public Task<bool> RemoveItemFromMyTackleBox(string tackleGearId, CancellationToken cancellationToken)
        {
            return _tackleGearApi.RemoveItemFromMyTackleBox(tackleGearId, cancellationToken);
        }

        public Task<string> CreateCustomTackleGear(TackleGearProduct tackleGear, CancellationToken cancellationToken)
        {
            return _tackleGearApi.CreateCustomTackleGear(tackleGear, cancellationToken);
        }

        public Task<bool> UpdateCustomTackleGear(TackleGearProduct product, CancellationToken cancellationToken)
        {
            return _tackleGearApi.UpdateCustomTackleGear(product, cancellationToken);
        }

        /// <summary>
        /// Custom gear is created and updated at "tackleGear" of the REST base; it is deleted at
        /// "tackleGear/{id}" there.
        /// </summary>
        public async Task DeleteCustomTackleGear(string productId, CancellationToken cancellationToken = default)
        {
            // productId goes into the path as given, without URL encoding.
            var url = $"{ApiUrls.Rest}tackleGear/{productId}";
            // The body is read as object and discarded; the task finishes when the request does.
            await _restApiService.Delete<object>(url, null, true, cancellationToken);
        }

        public Task<bool> CreateEditGearSetup(TackleGearSetup gearSetup, CancellationToken cancellationToken)
        {
            return _tackleGearApi.CreateEditGearSetup(gearSetup, cancellationToken);
        }
    }
}
