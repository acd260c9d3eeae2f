/*
 * Wraps the feed endpoints, turning each paged answer into a non-null item list and a Pagination
 * built from the response headers. The user, global, following and local feeds share one private
 * fetch, while quick-discovery entities use a plain GET. A single preloaded first page of the
 * global feed is held in a field guarded by a lock. PreloadFeed fills it, GetGlobalFeed hands it
 * out once, and ClearProloads drops it.
 */
using System.Globalization;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.ReportIssue;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services.WebApi;

/// <summary>
/// REST calls for the home feeds on the feed API (api/feed/...). The direction goes as the paging
/// mode; every item is stamped with the ResponseId of its page, and an answer saying no older
/// items follow ends the paging (no token). The first page of the global feed can be loaded ahead
/// with PreloadFeed; the next first-page request takes it.
/// </summary>
public class FeedService : BaseRestApiService, IFeedService
{
    /// <summary>
    /// GetGlobalFeed hands out the preload only for a request of exactly this size; a request for
    /// 20 items fetches anew and leaves the preload stored.
    /// </summary>
    private const int PreloadPageSize = 15;

    private readonly object _preloadLock = new();
    private Task<(IList<FeedItem>, Pagination)> _preloadedGlobalFeed;

    public FeedService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
        : base(networking, restApiService, jsonService)
    {
    }

    public async Task<(IList<FeedItem>, string)> GetUserFeed(string userId, int pageSize, string paginationToken, FeedDirection direction, CancellationToken cancellationToken)
    {
        var (items, pagination) = await GetFeed($"api/feed/user/{userId}", pageSize, paginationToken, direction, cancellationToken);

        // Only the token is returned, and it is already null when the server says no older items
        // follow.
        return (items, pagination.Token);
    }

    public Task<(IList<FeedItem>, Pagination)> GetGlobalFeed(int pageSize, string paginationToken, FeedDirection direction, CancellationToken cancellationToken)
    {
        if (string.IsNullOrEmpty(paginationToken) && direction == FeedDirection.Previous && pageSize == PreloadPageSize)
        {
            lock (_preloadLock)
            {
                var preloaded = _preloadedGlobalFeed;
                // The field is cleared before the check, so a preload is used at most once and a
                // faulted or cancelled one is thrown away in favour of a fresh fetch. A returned
                // preload may still be running and ignores the caller's cancellationToken.
                _preloadedGlobalFeed = null;
                if (preloaded != null && !preloaded.IsFaulted && !preloaded.IsCanceled)
                {
                    return preloaded;
                }
            }
        }

        return GetFeed("api/feed/global", pageSize, paginationToken, direction, cancellationToken);
    }

    public Task<(IList<FeedItem>, Pagination)> GetFollowingFeed(int pageSize, string paginationToken, FeedDirection direction, CancellationToken cancellationToken)
    {
        return GetFeed("api/feed/following", pageSize, paginationToken, direction, cancellationToken);
    }

    /// <summary>
    /// range is the radius around the coordinate, in the units the server keeps for the local
    /// feed radius.
    /// </summary>
    public Task<(IList<FeedItem>, Pagination)> GetLocalFeed(int pageSize, string paginationToken, FeedDirection direction, Coordinate coordinate, int range, CancellationToken cancellationToken)
    {
        // A null coordinate leaves latitude and longitude empty in the query.
        var route = $"api/feed/local?latitude={coordinate?.Latitude.ToString(CultureInfo.InvariantCulture)}&longitude={coordinate?.Longitude.ToString(CultureInfo.InvariantCulture)}&range={range}";

        return GetFeed(route, pageSize, paginationToken, direction, cancellationToken);
    }

    public async Task<IList<QuickDiscoveryEntity>> GetQuickDiscoveryEntities(CancellationToken cancellationToken)
    {
        var (entities, _) = await _restApiService.Get<List<QuickDiscoveryEntity>>($"{Constants.Endpoints.Feed}api/feed/quickdiscovery", null, true, cancellationToken);

        return entities ?? new List<QuickDiscoveryEntity>();
    }

    public void PreloadFeed()
    {
        lock (_preloadLock)
        {
            // ??= keeps a stored preload instead of starting a second request.
            _preloadedGlobalFeed ??= GetFeed("api/feed/global", PreloadPageSize, null, FeedDirection.Previous, CancellationToken.None);
        }
    }

    public void ClearProloads()
    {
        lock (_preloadLock)
        {
            // This only drops the reference; a request still in flight runs on and its result goes
            // unused.
            _preloadedGlobalFeed = null;
        }
    }

    private async Task<(IList<FeedItem>, Pagination)> GetFeed(string route, int pageSize, string paginationToken, FeedDirection direction, CancellationToken cancellationToken)
    {
        var url = $"{Constants.Endpoints.Feed}{route}";
        var (items, headers) = await _restApiService.GetPaginated<List<FeedItem>>(url, pageSize, (int)direction, paginationToken, null, true, cancellationToken);
        items ??= new List<FeedItem>();

        FillResponseId(items, headers);

        // When PaginationMoreOlder is false the token is dropped, so false with token "abc" gives
        // null; when it is true or null the header token is kept.
        var pagination = new Pagination
        {
            Token = headers.PaginationMoreOlder == false ? null : headers.PaginationToken,
            HasMoreOlderResults = headers.PaginationMoreOlder
        };

        return (items, pagination);
    }

    private static void FillResponseId(IList<FeedItem> feedItems, FAResponseHeaders responseHeaders)
    {
        foreach (var feedItem in feedItems)
        {
            feedItem.ResponseId = responseHeaders.ResponseId;
        }
    }
}
