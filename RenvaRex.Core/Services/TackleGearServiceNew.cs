/*
 * Wraps the tackle gear backend, turning arguments into query URLs and sending them through one of
 * two paths. Absolute URLs go to the injected REST API service with the page size, the literal 2
 * and a pagination token. Relative paths go to the base class helpers or the base REST service.
 * Paginated methods return the items together with a token, which the caller passes back to get
 * the next page. The injected services are the only state the methods share, and they can be
 * called in any order.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Services.Base;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services
{
    public class TackleGearServiceNew : ApiService, ITackleGearServiceNew
    {
        /// <summary>
        /// Used only by the methods that build absolute URLs; the relative-path methods use the
        /// base class members instead.
        /// </summary>
        private readonly IRestApiService _restApiService;

        public TackleGearServiceNew(INetworking networking, IRestService restService, IRestApiService restApiService, IJsonService jsonService)
            : base(networking, restService, jsonService)
        {
            _restApiService = restApiService;
        }

        public async Task<(IList<FishSpeciesSummaryModel> fishSpeciesGearRecommendation, string token)> GetTackleGearFishSpecies(string productId, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            string url = "https://general.tackle.example/api/v1.0/fishspecies?tackleGearId=" + productId;
            // productId is appended as given, so it must already be URL-safe. The returned token
            // is read from the response headers, not from the body.
            var (fishSpeciesGearRecommendation, responseHeaders) = await _restApiService.GetPaginated<IList<FishSpeciesSummaryModel>>(url, numberOfItems, 2, paginationToken, null, true, cancellationToken);
            return (fishSpeciesGearRecommendation, responseHeaders.PaginationToken);

        }

        public async Task<(IList<TackleGearManufacturer> fishSpeciesGearRecommendation, string token)> GetManufacturers(int? categoryId, int numberOfItems, string token, CancellationToken cancellationToken, string searchTerm = null)
        {
            string url = "https://general.tackle.example/api/v1.0/tacklegear/manufacturers";

            if (categoryId != null)
            {
                url += $"?categoryid={categoryId}";
            }

            if (!string.IsNullOrWhiteSpace(searchTerm))
            {
                // The separator depends on whether the category was added first; categoryId 3 with
                // searchTerm "bass lure" gives
                // "...manufacturers?categoryid=3&searchTerm=bass+lure", and no categoryId gives
                // "...manufacturers?searchTerm=bass+lure".
                url += categoryId != null ? "&" : "?";

                url += "searchTerm=" + System.Net.WebUtility.UrlEncode(searchTerm);
            }

            var (fishSpeciesGearRecommendation, responseHeaders) = await _restApiService.GetPaginated<IList<TackleGearManufacturer>>(url, numberOfItems, 2, token, null, true, cancellationToken);
            return (fishSpeciesGearRecommendation, responseHeaders.PaginationToken);
        }

        public async Task<TackleGearManufacturer> GetManufacturerByNameIfExists(string brandName, CancellationToken cancellationToken)
        {
            try
            {
                // brandName becomes a path segment without encoding.
                string url = "https://general.tackle.example/api/v1.0/tacklegear/manufacturers/" + brandName;

                var (manufacturer, responseHeaders) = await _restApiService.Get<TackleGearManufacturer>(url, null, true, cancellationToken);
                return manufacturer;
            }
            catch (ApiServiceException ex) when (ex.Message?.ToLower() == "not found" && ex.ErrorCode == "GEN-001")
            {
                return null;
            }
        }

        public Task<(IList<TackleProductGroup> tacklegearProductGroups, string token)> GetProductGroups(int categoryId,
            int numberOfItems, string token = null, string manufacturerName = null, string manufacturerId = null,
            string searchTerm = null, CancellationToken cancellationToken = default)
        {
            // This checks only for null. A whitespace-only id or name passes here, but
            // AppendManufacturerNameOrId then adds no manufacturer parameter.
            if (manufacturerId == null && manufacturerName == null)
                throw new System.ArgumentNullException("manufacturerId and manufacturerName can't both be null");
            var sb = new StringBuilder($"tackleGearProductGroup?categoryId={categoryId}");
            if (!string.IsNullOrWhiteSpace(searchTerm))
            {
                sb.Append("&searchTerm=" + WebUtility.UrlEncode(searchTerm));
            }
            // true selects the "manufactureId"/"manufactureName" parameter spelling for this
            // endpoint, e.g. "tackleGearProductGroup?categoryId=5&manufactureId=17".
            AppendManufacturerNameOrId(manufacturerId, manufacturerName, sb, true);

            var url = sb.ToString();
            return GetPaginatedData<IList<TackleProductGroup>>(url, numberOfItems, token, cancellationToken);
        }

        public Task<(IList<TackleGearProductSummary> tacklegearProductSummaries, string token)> GetModelsForProductGroup(int numberOfItems, string token, CancellationToken cancellationToken,
            int categoryId, string productGroupId = null, string productGroupName = null, string manufacturerName = null, string manufacturerId = null)
        {
            if (productGroupId == null && productGroupName == null)
                throw new System.ArgumentNullException("productGroupId and productGroupName can't both be null");

            // The appenders always start with "&", so the query begins "?&". productGroupId "42",
            // manufacturerName "Red Reel" and categoryId 5 give
            // "tackleGearCatalog?&productGroupId=42&manufacturerName=Red+Reel&categoryId=5".
            var sb = new StringBuilder("tackleGearCatalog?");
            AppendProductGroupNameOrId(productGroupId, productGroupName, sb);
            AppendManufacturerNameOrId(manufacturerId, manufacturerName, sb);
            sb.Append($"&categoryId={categoryId}");
            var url = sb.ToString();
            return GetPaginatedData<IList<TackleGearProductSummary>>(url, numberOfItems, token, cancellationToken);
        }

        /// <summary>
        /// The id wins over the name when it is not blank; a blank id falls back to the name, and
        /// if both are blank nothing is appended. Ids are appended raw, while names are
        /// URL-encoded. The flag only chooses between the two parameter spellings.
        /// </summary>
        private static void AppendManufacturerNameOrId(string manufacturerId, string manufacturerName, StringBuilder sb, bool isParameterMispelled = false)
        {
            if (!string.IsNullOrWhiteSpace(manufacturerId))
            {
                sb.Append(isParameterMispelled ? $"&manufactureId={manufacturerId}" : $"&manufacturerId={manufacturerId}");
            }
            else if (!string.IsNullOrWhiteSpace(manufacturerName))
            {
                manufacturerName = WebUtility.UrlEncode(manufacturerName);
                sb.Append(isParameterMispelled ? $"&manufactureName={manufacturerName}" : $"&manufacturerName={manufacturerName}");
            }
        }

        /// <summary>
        /// Uses the same precedence as the manufacturer helper: an id that is not blank is appended
        /// raw, otherwise an encoded name, otherwise nothing.
        /// </summary>
        private void AppendProductGroupNameOrId(string productGroupId, string productGroupName, StringBuilder sb)
        {
            if (!string.IsNullOrWhiteSpace(productGroupId))
            {
                sb.Append($"&productGroupId={productGroupId}");
            }
            else if (!string.IsNullOrWhiteSpace(productGroupName))
            {
                productGroupName = WebUtility.UrlEncode(productGroupName);
                sb.Append($"&productGroupName={productGroupName}");
            }
        }

        public async Task<JResponse<TackleGearProduct>> GetTackleGearItemByProductId(string id, CancellationToken cancellationToken)
        {
            var url = $"TackleGearProduct/{id}";

            // Returns the JResponse wrapper from the base REST service, whereas
            // GetTackleGearDetail returns the bare product through GetData.
            return await _restService.GetRequestWithAuthorization<TackleGearProduct>(url, cancellationToken);
        }

        public Task<(IList<UserTackleBoxSummaryModel> fishSpeciesGearRecommendation, string paginationToken)>
            GetMyTackleBox(string userId, int? categoryId, int numberOfItems, string token,
                CancellationToken cancellationToken)
        {
            // Only null is rejected; an empty userId produces "tackleGear?UserId=".
            if (userId == null)
                throw new System.ArgumentNullException(nameof(userId));

            string url = $"tackleGear?UserId={userId}";

            if (categoryId != null)
            {
                url += $"&categoryId={categoryId}";
            }

            return GetPaginatedData<IList<UserTackleBoxSummaryModel>>(url, numberOfItems, token, cancellationToken);
        }

        public async Task<(IList<TackleGearSetup> tackleGearSetups, string paginationToken)> GetGearSetups(string userId, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            string url = "https://general.tackle.example/api/v1.0/tacklegear/setups";

            // With a null or empty userId, the setups endpoint is called with no filter.
            if (!string.IsNullOrEmpty(userId))
            {
                url += $"?userId={userId}";
            }

            var (tackleGearSetups, responseHeaders) = await _restApiService.GetPaginated<IList<TackleGearSetup>>(url, numberOfItems, 2, paginationToken, null, true, cancellationToken);
            return (tackleGearSetups, responseHeaders.PaginationToken);
        }

        public Task<bool> AddItemToMyTackleBox(int categoryId, string tackleGearId, CancellationToken cancellationToken)
        {
            var url = $"tackleGear/add?category={categoryId}";
            // The single id is sent as a one-element JSON array.
            var jsonParameters = _jsonService.SerializeObject(new List<string> { tackleGearId });

            // The category travels in the query string and the id in the body.
            return PostData<bool>(url, jsonParameters, cancellationToken);
        }

        public Task<bool> RemoveItemFromMyTackleBox(string tackleGearId, CancellationToken cancellationToken)
        {
            var url = "tackleGear/remove";
            var jsonParameters = _jsonService.SerializeObject(new List<string> { tackleGearId });

            return PostData<bool>(url, jsonParameters, cancellationToken);
        }

        public Task<(TackleGearSearchResult, string)> Search(string searchTerm, string userId, int numberOfItems,
            IList<int> categoryIds, CancellationToken cancellationToken, string productGroupName = null,
            string manufacturerName = null, string token = null)
        {
            // searchTerm is encoded but userId is inserted raw.
            var url = new StringBuilder($"https://search.tackle.example/tgproducts/search?searchText={WebUtility.UrlEncode(searchTerm)}&userId={userId}");

            if (!string.IsNullOrWhiteSpace(productGroupName))
                url.Append($"&groupName={WebUtility.UrlEncode(productGroupName)}");

            if (!string.IsNullOrWhiteSpace(manufacturerName))
                url.Append($"&manufacturerName={WebUtility.UrlEncode(manufacturerName)}");
            
            // categoryIds must not be null. Each id becomes a repeated parameter, so [1, 4]
            // appends "&categoryId=1&categoryId=4".
            if (categoryIds.Any())
                url.Append(string.Join("", categoryIds.Select(x => $"&categoryId={x}")));

            return GetPaginatedData<TackleGearSearchResult>(url.ToString(), numberOfItems, token, cancellationToken);
        }

        public async Task<TackleGearProduct> GetTackleGearDetail(string productId, CancellationToken cancellationToken)
        {
            var url = $"tackleGearProduct/{productId}";

            return await GetData<TackleGearProduct>(url, cancellationToken);
        }

        public Task<string> CreateCustomTackleGear(TackleGearProduct tackleGear, CancellationToken cancellationToken)
        {
            var url = $"tackleGear";
            var jsonParameters = _jsonService.SerializeObject(tackleGear);

            // The response body is deserialized as a string.
            return PostData<string>(url, jsonParameters, cancellationToken);
        }

        public Task<bool> UpdateCustomTackleGear(TackleGearProduct product, CancellationToken cancellationToken)
        {
            var url = "tackleGear";
            var jsonParameters = _jsonService.SerializeObject(product);

            // Uses the same "tackleGear" route as creation, but with PUT.
            return PutData<bool>(url, jsonParameters, cancellationToken);
        }

        public async Task<Dictionary<int, TackleGearProductSummaryByCategory>> GetTackleGearProductsGroupedByCategory(EntityType entityType, string entityId, CancellationToken cancellationToken)
        {
            // The URL ends in "?" so the filter can follow directly. For any entity type other
            // than FishSpecies, entityId is ignored and the request carries no filter.
            var url = "https://general.tackle.example/api/v1.0/tacklegear/products/summary?";

            if (entityType == EntityType.FishSpecies)
            {
                url += "fishspeciesId=" + entityId;
            }

            var (tacklegearProducts, responseHeaders) = await _restApiService.Get<Dictionary<int, TackleGearProductSummaryByCategory>>(url, null, true, cancellationToken);
            return tacklegearProducts;
        }

        public async Task<(IList<TackleGearProduct> TackleGearProducts, string PaginationToken)> GetTackleGearProductsBy(EntityType type, string entityId, int categoryId, string paginationToken, int pageSize, CancellationToken cancellationToken)
        {
            // categoryId is always the first parameter, so the fish species filter is joined with
            // "&".
            string url = $"https://general.tackle.example/api/v1.0/tacklegear/products?categoryId={categoryId}";

            if (type == EntityType.FishSpecies)
            {
                url += $"&fishspeciesId={entityId}";
            }

            // A List is requested and returned through the IList tuple element.
            var (TackleGearProducts, responseHeaders) = await _restApiService.GetPaginated<List<TackleGearProduct>>(url, pageSize, 2, paginationToken, null, true, cancellationToken);
            return (TackleGearProducts, responseHeaders.PaginationToken);
        }

        public async Task<bool> CreateEditGearSetup(TackleGearSetup gearSetup, CancellationToken cancellationToken)
        {
            // The same route serves both create and edit, keyed by gearSetup.Id; a null Id leaves
            // the URL ending in "/".
            string url = "https://general.tackle.example/api/v1.0/tacklegear/setups/" + gearSetup.Id;

            //remove space at end of name
            gearSetup.Name = gearSetup.Name?.Trim();

            // The trim runs before the conversion so the payload carries the trimmed name. It also
            // changes the caller's object.
            var tackleGearSetupForCreation = gearSetup.ToTackleGearSetupForCreation();
            // The response is not inspected; the method returns true whenever Post completes.
            var (tackleGearSetups, responseHeaders) = await _restApiService.Post<object, TackleGearSetupForCreation>(url, tackleGearSetupForCreation, null, true, cancellationToken);

            return true;
        }

        public async Task<bool> DeleteGearSetup(string gearSetupId, CancellationToken cancellationToken)
        {
            // Whitespace-only ids pass this check.
            if (string.IsNullOrEmpty(gearSetupId))
            {
                throw new System.ArgumentNullException(nameof(gearSetupId));
            }

            var url = "https://general.tackle.example/api/v1.0/tacklegear/setups/" + gearSetupId;
            await _restApiService.Delete<object>(url, null, true, cancellationToken);
            // As with CreateEditGearSetup, true means the Delete call completed; the response is
            // not read.
            return true;
        }
    }
}
