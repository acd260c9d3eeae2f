/*
 * Client for page entities. It covers creating, updating and deleting pages, listing pages, admins
 * and followers, like and follow toggles, reports, search, the page feed, brand links and pinned
 * posts. Most calls go through the private helpers at the end, which put the general API base and
 * "api/" in front of a relative route. Paginated helpers return the items with the next pagination
 * token. The feed call uses the feed base instead and stamps each item with the response id. Brand
 * add, reorder and remove report success as a boolean rather than throwing.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Brands;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.ReportIssue;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Services.WebApi;
using RenvaRex.Core.Utilities.Extensions;
using MvvmCross;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
namespace RenvaRex.Core.Services.FAPages
{
    public class FAPagesService : BaseRestApiService, IFAPagesService, IBrandableEntityService
    {
        /// <summary>
        /// PAGE_SIZE sets the item count for the recommended, mine, admins and followers lists;
        /// SEARCH_PAGE_SIZE is only used by Search.
        /// </summary>
        public const int PAGE_SIZE = 50;
        public const int SEARCH_PAGE_SIZE = 50;

        /// <summary>
        /// Supplies the current user's id for the search query.
        /// </summary>
        private readonly IPreferences _preferences;

        public FAPagesService(INetworking networking, IRestApiService restApiService, IJsonService jsonService, IPreferences preferences) : base(networking, restApiService, jsonService)
        {
            _preferences = preferences;
        }

        public async Task<string> CreateFAPage(FAPage page, CancellationToken cancellationToken)
        {
            // Posts the page to api/pages and returns the string body of the reply.
            return await PostData<string, FAPage>("pages", page, cancellationToken);
        }

        public async Task<FAPageUpdateResult> UpdateFAPage(FAPage page, CancellationToken cancellationToken)
        {
            // The PUT targets the collection route rather than pages/{id}, so the page's identity
            // has to travel inside the body.
            return await PutData<FAPageUpdateResult, FAPage>("pages", page, cancellationToken);
        }

        public async Task DeleteFAPage(string pageId, CancellationToken cancellationToken)
        {
            await DeleteData($"pages/{pageId}", cancellationToken);
        }

        /// <summary>
        /// Feed items come from the feed base URL rather than the general one, and the direction's
        /// integer value fills the version argument of GetPaginated.
        /// </summary>
        public async Task<(IList<FeedItem>?, string?)> GetFAPageFeed(string pageId, int numberOfItems, string paginationToken, FeedDirection direction, CancellationToken cancellationToken)
        {
            var endpoint = $"{Constants.Endpoints.Feed}api/feed/page/{pageId}";
            var response = await _restApiService.GetPaginated<IList<FeedItem>>(endpoint, numberOfItems, (int)direction, paginationToken, null, true, cancellationToken);
            // Every item gets the same ResponseId from this response's headers; a null list skips
            // this step.
            if (response.Item1 != null)
                FillResponseId(response.Item1, response.Item2);
            // When the headers report no older items (PaginationMoreOlder false), null replaces
            // the token, which tells the caller to stop paging.
            return (response.Item1, response.Item2.PaginationMoreOlder == false ? null : response.Item2.PaginationToken);
        }

        public async Task<FAPage?> GetFAPage(string pageId, CancellationToken cancellationToken)
        {
            return await GetData<FAPage>($"pages/{pageId}", cancellationToken);
        }

        public async Task<(IList<IReadonlyFAPage>?, string?)> GetRecommendedFAPages(string paginationToken, CancellationToken cancellationToken)
        {
            // The helper deserializes into List, and the tuple is rebuilt so the result can be
            // returned as IList.
            var response = await GetPaginatedData<List<IReadonlyFAPage>?>("pages/recommended", PAGE_SIZE, paginationToken, cancellationToken);
            return (response.Item1, response.Item2);
        }

        public async Task<(IList<IReadonlyFAPage>?, string?)> GetMyFAPages(string paginationToken, CancellationToken cancellationToken)
        {
            var response = await GetPaginatedData<List<IReadonlyFAPage>?>("pages/mine", PAGE_SIZE, paginationToken, cancellationToken);
            return (response.Item1, response.Item2);
        }

        public async Task<(IList<FAPageAdminMember>?, string?)> GetAdminMembers(string pageId, string paginationToken, CancellationToken cancellationToken)
        {
            return await GetPaginatedData<IList<FAPageAdminMember>?>($"pages/{pageId}/admins", PAGE_SIZE, paginationToken, cancellationToken);
        }

        public async Task MakeAdmin(string pageId, string userId, CancellationToken cancellationToken)
        {
            // Granting and revoking admin rights use the same pages/{pageId}/admins/{userId}
            // route, with POST to grant and DELETE to revoke.
            await PostData($"pages/{pageId}/admins/{userId}", cancellationToken);
        }

        public async Task RemoveAdmin(string pageId, string userId, CancellationToken cancellationToken)
        {
            await DeleteData($"pages/{pageId}/admins/{userId}", cancellationToken);
        }

        // we don't handle unauthorized exception as this is a page owner only action
        public async Task MakeOwner(string pageId, string userId, CancellationToken cancellationToken)
        {
            await PostData($"pages/{pageId}/owner/{userId}", cancellationToken);
        }

        /// <summary>
        /// The flag is the current state: true means the page is already liked, so the like is
        /// deleted; false posts a new like. ToggleFollowAsync follows the same rule.
        /// </summary>
        public async Task ToggleLikeAsync(string pageId, bool likeFlag, CancellationToken cancellationToken)
        {
            if (likeFlag)
                await DeleteData($"pages/{pageId}/like", cancellationToken);
            else
                await PostData($"pages/{pageId}/like", cancellationToken);
        }

        public async Task ToggleFollowAsync(string pageId, bool followFlag, CancellationToken cancellationToken)
        {
            if (followFlag)
                await DeleteData($"pages/{pageId}/follow", cancellationToken);
            else
                await PostData($"pages/{pageId}/follow", cancellationToken);
        }

        public async Task<string> ReportPageIssue(string pageId, int reportReasonType, string reason, CancellationToken cancellationToken)
        {
            // The reason code and free text travel in the body, while the page id is in the route.
            var request = new ReportIssuePayload
            {
                ReportType = reportReasonType,
                Text = reason,
            };

            string endpoint = $"{Constants.Endpoints.General}api/pages/{pageId}/report";
            return (await _restApiService.Post<string, ReportIssuePayload>(endpoint, request, null, true, cancellationToken)).Item1;
        }

        public async Task<(FAPageSearchResult? Result, string? Pagination)> Search(string searchTerm, string tag, string paginationToken, CancellationToken cancellationToken)
        {
            // This constant fills the version argument of GetPaginated for page search.
            const int searchApiVersion = 2;
            // A tag of "all" in any letter case becomes an empty value, so "All" sends tag= and
            // "Bass" sends tag=Bass; both the search text and the tag are URL-encoded.
            var endpoint = $"{Constants.Endpoints.SearchApi}page/search?searchText={WebUtility.UrlEncode(searchTerm)}&userId={_preferences.UserId}&tag={WebUtility.UrlEncode(tag?.ToLower() != "all" ? tag : "")}";
            var (response, headers) = await _restApiService.GetPaginated<JResponse<FAPageSearchResult>>(endpoint, SEARCH_PAGE_SIZE, searchApiVersion, paginationToken, null, true, cancellationToken);

            return (response.Result, headers.PaginationToken);
        }

        public async Task<IList<BrandListItem>> GetBrandsAsync(string pageId, string paginationToken, CancellationToken cancellationToken)
        {
            var data = await GetData<BrandsResponse>($"pages/{pageId}/brands", cancellationToken);
            // Each group is numbered from 1 in its own order and tagged with its type, so two
            // sponsors get 1 and 2 and the first partnership also gets 1.
            var sponsors = data.Sponsors?.Select((c, i) => c.With(i + 1, BrandType.Sponsors)) ?? Enumerable.Empty<BrandListItem>();
            var partnerships = data.Partnerships?.Select((c, i) => c.With(i + 1, BrandType.Partnerships)) ?? Enumerable.Empty<BrandListItem>();
            var supported = data.Supported?.Select((c, i) => c.With(i + 1, BrandType.Supported)) ?? Enumerable.Empty<BrandListItem>();
            // Union keeps the group order sponsors, partnerships, supported, and drops later items
            // that compare equal to an earlier one under BrandListItem's equality.
            return sponsors.Union(partnerships).Union(supported).ToList();
        }

        public async Task<bool> AddBrandAsync(string pageId, string brandId, BrandType brandType, CancellationToken cancellationToken)
        {
            // Only ApiServiceException becomes false; other exception types still propagate to the
            // caller.
            try
            {
                var endpoint = $"pages/{pageId}/brands/{(int)brandType}/{brandId}";
                await PutData<object>(endpoint, cancellationToken);
                return true;
            }
            catch (ApiServiceException)
            {
                return false;
            }
        }

        public async Task<bool> ChangeOrderAsync(string pageId, string brandId, BrandType brandType, int order, CancellationToken cancellationToken)
        {
            try
            {
                // The brand type goes into the path as its integer and the new position goes into
                // the query string, so order 3 gives ?order=3.
                var endpoint = $"pages/{pageId}/brands/{(int)brandType}/{brandId}?order={order}";
                await PostData(endpoint, cancellationToken);
                return true;
            }
            catch (ApiServiceException)
            {
                return false;
            }
        }

        public async Task<bool> RemoveAsync(string pageId, string brandId, BrandType brandType, CancellationToken cancellationToken)
        {
            try
            {
                var endpoint = $"pages/{pageId}/brands/{(int)brandType}/{brandId}";
                await DeleteData(endpoint, cancellationToken);
                return true;
            }
            catch (ApiServiceException)
            {
                return false;
            }
        }

        public async Task<(IList<AnglerSummaryModel>, string?)> GetFollowers(string pageId, string paginationToken, CancellationToken cancellationToken)
        {
            // Uses the fixed page size and version of GetPaginatedData, returning the followers
            // with the next token.
            return await GetPaginatedData<IList<AnglerSummaryModel>>($"pages/{pageId}/followers", PAGE_SIZE, paginationToken, cancellationToken);
        }

        public async Task PinPost(string pageId, string postId, EntityType postType, CancellationToken cancellationToken)
        {
            // The post type picks the plural route segment through ToPluralRouteString(false);
            // UnpinPost sends DELETE to the same route.
            var endpoint = $"{Constants.Endpoints.General}api/pages/{pageId}/{postType.ToPluralRouteString(false)}/{postId}/pin";
            await _restApiService.Post<object, object>(endpoint, null, null, true, cancellationToken);
        }

        public async Task UnpinPost(string pageId, string postId, EntityType postType, CancellationToken cancellationToken)
        {
            var endpoint = $"{Constants.Endpoints.General}api/pages/{pageId}/{postType.ToPluralRouteString(false)}/{postId}/pin";
            await _restApiService.Delete<object>(endpoint, null, true, cancellationToken);
        }

        private void FillResponseId(IList<FeedItem> feedItemList, FAResponseHeaders responseHeaders)
        {
            foreach (var feed in feedItemList)
            {
                feed.ResponseId = responseHeaders.ResponseId;
            }
        }

        /// <summary>
        /// Like the other helpers, this takes a route relative to the general base plus "api/",
        /// such as "pages/{id}/like".
        /// </summary>
        private async Task PostData(string endpoint, CancellationToken cancellationToken) => await _restApiService.Post<object>($"{Constants.Endpoints.General}api/{endpoint}", null, true, cancellationToken);

        private async Task<T?> GetData<T>(string endpoint, CancellationToken cancellationToken)
        {
            var model = await _restApiService.Get<T>($"{Constants.Endpoints.General}api/{endpoint}", null, true, cancellationToken);
            return model.Item1;
        }

        private async Task<T?> PutData<T, D>(string endpoint, D data, CancellationToken cancellationToken)
        {
            var model = await _restApiService.Put<T, D>($"{Constants.Endpoints.General}api/{endpoint}", data, null, true, cancellationToken);
            return model.Item1;
        }

        private async Task<T?> PutData<T>(string endpoint, CancellationToken cancellationToken)
        {
            var model = await _restApiService.Put<T>($"{Constants.Endpoints.General}api/{endpoint}", null, true, cancellationToken);
            return model.Item1;
        }

        private async Task DeleteData(string endpoint, CancellationToken cancellationToken) => await _restApiService.Delete<object>($"{Constants.Endpoints.General}api/{endpoint}", null, true, cancellationToken);

        private async Task<T?> PostData<T, D>(string endpoint, D data, CancellationToken cancellationToken)
        {
            var model = await _restApiService.Post<T, D>($"{Constants.Endpoints.General}api/{endpoint}", data, null, true, cancellationToken);
            return model.Item1;
        }

        /// <summary>
        /// Unlike the feed call, this helper returns the token whether or not more items exist, so
        /// callers must rely on what the server sends to detect the end.
        /// </summary>
        private async Task<(T?, string?)> GetPaginatedData<T>(string endpoint, int numberOfItems, string token, CancellationToken cancellationToken)
        {
            // A fixed version 2 applies to every list that goes through this helper.
            const int Api_Version = 2;
            var model = await _restApiService.GetPaginated<T>($"{Constants.Endpoints.General}api/{endpoint}", numberOfItems, Api_Version, token, null, true, cancellationToken);
            return (model.Item1, model.Item2.PaginationToken);
        }
    }
}
