/*
 * Deletes, lists and reports media attached to an entity, calling the injected IRestApiService
 * directly rather than through BaseRestApiService. GetMedia fetches one page and returns the
 * next-page token with it, and the caller passes that token back in to continue.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities.Extensions;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.CommunityFeedback;

public class EntityMediaService : IEntityMediaService
{
    /// <summary>
    /// Request body for ReportMediaIssue that pairs the free-text reason with the numeric report
    /// type.
    /// </summary>
    public class MediaReportCreation
    {
        public string Text { get; set; }
        public int ReportType { get; set; }

        public MediaReportCreation(string text, int reportType)
        {
            Text = text;
            ReportType = reportType;
        }
    }

    private IRestApiService _restService;

    public EntityMediaService(IRestApiService restService)
    {
        _restService = restService;
    }

    public async Task Delete(
        string entityId,
        EntityType entityType,
        string id, 
        CancellationToken cancellationToken)
    {
        // Deletion goes to the uploader host's blobs route, not the general API route that the
        // other two methods use.
        var url = $"https://uploader.service.example/api/blobs/{entityType.ToPluralRouteString()}/{entityId}/{id}";
        await _restService.Delete<object>(url, null, true, cancellationToken);
    }

    public async Task<(IEnumerable<RenvaRex.Core.Models.Imaging.Media>, string)> GetMedia(
        string entityId,
        EntityType entityType,
        bool descSort,
        int numberOfItems,
        string paginationToken,
        CancellationToken cancellationToken)
    {
        // The bool is interpolated with its C# text, so descSort true gives descSort=True.
        var url = $"{entityType.ToPluralRouteString()}/{entityId}/medias?descSort={descSort}";

        // Only these three entity types get the absolute general API prefix; for every other type
        // the relative path goes to GetPaginated unchanged.
        if(entityType==EntityType.BodyOfWater || entityType == EntityType.AccessPoint || entityType==EntityType.UnderwaterStructure)
        {
            url = "https://general.service.example/api/" + url;
        }

        // numberOfItems sets the page size and paginationToken resumes after an earlier page,
        // using the Order pagination header naming.
        var (media, headers) = await _restService.GetPaginated<List<RenvaRex.Core.Models.Imaging.Media>>(url, numberOfItems, PaginationHeaderNames.Order, paginationToken, null, true, cancellationToken);

        return (media, headers.PaginationToken);
    }

    public async Task ReportMediaIssue(
        string entityId,
        EntityType entityType,
        string mediaId,
        int reportReasonType,
        string reason, CancellationToken cancellationToken)
    {
        var url = $"https://general.service.example/api/{entityType.ToPluralRouteString()}/{entityId}/medias/{mediaId}/report";
        
        // The reason becomes Text and reportReasonType becomes ReportType in the posted body.
        await _restService.Post<string, MediaReportCreation>(url, new MediaReportCreation(
            reason,
            reportReasonType), new(), true, cancellationToken).ConfigureAwait(false);
    }
}
