/*
 * Declares the asynchronous operations on FAPage entities: create, update and delete, reading a
 * page and its feed, listing pages, admins and followers, changing admin and owner roles, liking,
 * following, reporting, searching and pinning posts. It extends IBrandableEntityService, so an
 * implementer must also provide that contract's members. Every method takes a CancellationToken,
 * and each list call returns its items together with a Pagination string and takes a
 * paginationToken.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Services.WebApi;

namespace RenvaRex.Core.Services.FAPages;

public interface IFAPagesService : IBrandableEntityService
{
    Task<string> CreateFAPage(FAPage page, CancellationToken cancellationToken);

    Task<FAPageUpdateResult> UpdateFAPage(FAPage fAPage, CancellationToken cancellationToken);

    Task DeleteFAPage(string pageId, CancellationToken cancellationToken);

    /// <summary>
    /// Unlike the other paged reads, the feed also takes numberOfItems and a FeedDirection, so the
    /// caller chooses the page size as well as the token.
    /// </summary>
    Task<(IList<FeedItem> FAPagePosts, string Pagination)> GetFAPageFeed(string pageId, int numberOfItems, string paginationToken, FeedDirection direction, CancellationToken cancellationToken);

    Task<FAPage> GetFAPage(string pageId, CancellationToken cancellationToken);

    Task<(IList<IReadonlyFAPage> Pages, string Pagination)> GetRecommendedFAPages(string paginationToken, CancellationToken cancellationToken);

    Task<(IList<IReadonlyFAPage> Pages, string Pagination)> GetMyFAPages(string paginationToken, CancellationToken cancellationToken);

    Task<(IList<FAPageAdminMember> Admins, string Pagination)> GetAdminMembers(
        string pageId, string paginationToken, CancellationToken cancellationToken);

    Task<(IList<AnglerSummaryModel> Followers, string Pagination)> GetFollowers(string pageId, string paginationToken, CancellationToken cancellationToken);

    Task MakeAdmin(string pageId, string userId, CancellationToken cancellationToken);

    Task RemoveAdmin(string pageId, string userId, CancellationToken cancellationToken);

    Task MakeOwner(string pageId, string userId, CancellationToken cancellationToken);

    Task ToggleLikeAsync(string pageId, bool likeFlag, CancellationToken cancellationToken);

    Task ToggleFollowAsync(string pageId, bool followFlag, CancellationToken cancellationToken);

    /// <summary>
    /// reportReasonType is a plain int rather than an enum, so the type system does not limit its
    /// values; the call returns a string.
    /// </summary>
    Task<string> ReportPageIssue(string pageId, int reportReasonType, string reason, CancellationToken cancellationToken);

    Task<(FAPageSearchResult Result, string Pagination)> Search(string searchTerm, string tag, string paginationToken, CancellationToken cancellationToken);

    /// <summary>
    /// Pinning and unpinning identify a post by postId together with an EntityType, not by the id
    /// alone.
    /// </summary>
    Task PinPost(string pageId, string postId, EntityType postType, CancellationToken cancellationToken);

    Task UnpinPost(string pageId, string postId, EntityType postType, CancellationToken cancellationToken);
}
