/*
 * Loads feed pages for a user, for everyone, from followed accounts, or near a coordinate within a
 * range, each paged by size, token and direction, plus quick-discovery entities and preload
 * control.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Feed;
using System.Net.Http;

namespace RenvaRex.Core.Services.WebApi;

public interface IFeedService
{
    /// <summary>
    /// Unlike the other feeds, returns its pagination value as a plain string rather than a
    /// Pagination object.
    /// </summary>
    Task<(IList<FeedItem>, string)> GetUserFeed(string userId, int pageSize, string paginationToken, FeedDirection direction, CancellationToken cancellationToken);

    Task<(IList<FeedItem>, Pagination)> GetGlobalFeed(int pageSize, string paginationToken, FeedDirection direction, CancellationToken cancellationToken);

    Task<(IList<FeedItem>, Pagination)> GetFollowingFeed(int pageSize, string paginationToken, FeedDirection direction, CancellationToken cancellationToken);

    Task<(IList<FeedItem>, Pagination)> GetLocalFeed(int pageSize, string paginationToken, FeedDirection direction, Coordinate coordinate, int range, CancellationToken cancellationToken);

    Task<IList<QuickDiscoveryEntity>> GetQuickDiscoveryEntities(CancellationToken cancellationToken);

    void PreloadFeed();

    void ClearProloads();
}

/// <summary>
/// Newer is 1 and Previous is 2, so default(FeedDirection) is 0 and names neither member.
/// </summary>
public enum FeedDirection
{
    Newer = 1,
    Previous = 2
}
