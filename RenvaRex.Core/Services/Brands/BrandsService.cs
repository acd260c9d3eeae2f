/*
 * Reads and changes brand data. It fetches promoted brands for an entity from the general API,
 * runs paginated brand searches against the search API, and posts a report when a brand is
 * missing. Brand type and entity type go into query strings as their integer enum values. The
 * search returns the headers' pagination token next to the results, so a caller can pass it back
 * as token to fetch the next page.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Brands;
using RenvaRex.Core.Services.Base;
using MvvmCross;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
namespace RenvaRex.Core.Services.Brands
{
    public class BrandsService : BaseRestApiService, IBrandsService
    {
        public BrandsService(INetworking networking, IRestApiService restApiService, IJsonService jsonService) : base(networking, restApiService, jsonService)
        {
        }

        public async Task<ObservableCollection<BrandSearchItem>> GetTopBrandsAsync(BrandType brandType, string entityId, EntityType entityType, int numberOfItems, CancellationToken cancellationToken)
        {
            // Only the entity id is placed as given; both enums are cast to int, so for example an
            // entity type whose value is 1 appears as entityType=1.
            var endpoint = $"{Constants.Endpoints.General}api/brands/promoted?type={(int)brandType}&entityId={entityId}&entityType={(int)entityType}";
            return (await _restApiService.Get<ObservableCollection<BrandSearchItem>>(endpoint, null, true, cancellationToken).ConfigureAwait(false)).Item1;
        }

        public async Task<(IList<BrandSearchItem>?, string?)> SearchAsync(string searchTerm, BrandType brandType, string entityId, EntityType entityType, string userId, string token, int numberOfItems, CancellationToken cancellationToken)
        {
            // This constant fills the version argument of GetPaginated for the brand search route.
            const int searchApiVersion = 0;
            // Only searchTerm is URL-encoded, so spaces or ampersands in it cannot break the
            // query; entityId and userId are inserted unchanged.
            var endpoint = $"{Constants.Endpoints.SearchApi}brand/search?type={(int)brandType}&entityId={entityId}&entityType={(int)entityType}&searchText={WebUtility.UrlEncode(searchTerm)}&userId={userId}";
            var (response, headers) = await _restApiService.GetPaginated<JResponse<IList<BrandSearchItem>>>(endpoint, numberOfItems, searchApiVersion, token, null, true, cancellationToken);
            // The list is unwrapped from the JResponse envelope and paired with the pagination
            // token from the response headers.
            return (response.Result, headers.PaginationToken);
        }

        public async Task<bool> ReportMissingAsync(AddMissingBrandModel model, CancellationToken cancellationToken)
        {
            string endpoint = $"{Constants.Endpoints.General}api/missingreports/brands";
            // Success means the reply body is a non-empty string; a null or empty string returns
            // false.
            return !string.IsNullOrEmpty((await _restApiService.Post<string, AddMissingBrandModel>(endpoint, model, null, true, cancellationToken).ConfigureAwait(false)).Item1);
        }
    }
}
