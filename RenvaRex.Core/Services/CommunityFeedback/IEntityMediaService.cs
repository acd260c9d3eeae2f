/*
 * Contract for media attached to an entity: deleting an item by id, reporting an issue with a
 * numeric reason type plus free-text reason, and listing media in pages.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.CommunityFeedback;

public interface IEntityMediaService
{
    Task Delete(string entityId, EntityType entityType, string id, CancellationToken cancellationToken);

    Task ReportMediaIssue(
        string entityId,
        EntityType entityType,
        string mediaId,
        int reportReasonType,
        string reason,
        CancellationToken cancellationToken);


    /// <summary>
    /// descSort picks the sort direction; the returned token fetches the next page.
    /// </summary>
    Task<(IEnumerable<Media> items, string paginationToken)> GetMedia(
        string entityId,
        EntityType entityType,
        bool descSort,
        int numberOfItems,
        string paginationToken,
        CancellationToken cancellationToken);
}
