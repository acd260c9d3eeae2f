/*
 * Implements IRecordsServices on the shared REST service from BaseRestApiService. Every plain read
 * goes through the private Get helper, which keeps only the deserialized body. SearchAsync goes
 * through Paginate instead, which also returns the next-page token from the response headers.
 * Filter-based calls turn a RecordFilterQuery into a query string with GetFilterString, which
 * joins the pieces from EnumerateParameters with '&'.
 */
using System.Net;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Services.Util;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RenvaRex.Core.Services.Records;

public class RecordsServices : BaseRestApiService, IRecordsServices
{
    #region constructor

    public RecordsServices(
        INetworking networking,
        IRestApiService restApiService,
        IJsonService jsonService)
        : base(networking, restApiService, jsonService)
    {
    }

    #endregion

    #region public

    public async Task<IReadOnlyList<FishingRecordByOwner>> GetRecords(RecordFilterQuery recordFilter, CancellationToken cancellationToken)
    {
        // String concatenation treats a null or empty filter string as empty, so an empty query
        // requests the route ending in a bare ?.
        var url = "https://general.service.example/api/fishingrecords/?" + GetFilterString(recordFilter);

        return await Get<List<FishingRecordByOwner>>(url, cancellationToken);
    }

    public async Task<IReadOnlyList<FishingRecordByOwner>> GetRecords(EntityType entityType, string entityId, CancellationToken cancellationToken)
    {
        // Owner-scoped records use the entity type's plural route plus the id, with no filter
        // applied.
        var url = $"https://general.service.example/api/{entityType.ToPluralRouteString()}/{entityId}/records";

        return await Get<List<FishingRecordByOwner>>(url, cancellationToken);
    }

    public async Task<IReadOnlyList<FishingRecordHeader>> GetRecordItemHistory(string recordItemId, CancellationToken cancellationToken)
    {
        var url = $"https://general.service.example/api/fishingrecords/{recordItemId}/history";

        return await Get<List<FishingRecordHeader>>(url, cancellationToken);
    }

    public async Task<FishingRecordDetail> GetRecord(string recordItemId, string recordId, CancellationToken cancellationToken)
    {
        // A blank or whitespace recordId gives the same URL as GetRecordItem; otherwise recordId
        // is added as one more path segment.
        var url = string.IsNullOrWhiteSpace(recordId)
            ? $"https://general.service.example/api/fishingrecords/{recordItemId}"
            : $"https://general.service.example/api/fishingrecords/{recordItemId}/{recordId}";

        return await Get<FishingRecordDetail>(url, cancellationToken);
    }

    public async Task<FishingRecordDetail> GetRecordItem(string recordItemId, CancellationToken cancellationToken)
    {
        var url = $"https://general.service.example/api/fishingrecords/{recordItemId}";

        return await Get<FishingRecordDetail>(url, cancellationToken);
    }

    public async Task<(IReadOnlyList<FishingRecordFilterModel>, string)> SearchAsync(string searchTerm, RecordFilterItemType searchEntityType,
        RecordFilterQuery query, string pagination, int pageSize, CancellationToken cancellationToken)
    {
        // Maps the filter kind to its route segment, and any value outside the enum falls back to
        // fishspecies, the same as Species.
        string entityType = searchEntityType switch
        {
            RecordFilterItemType.Organizations => "organizations",
            RecordFilterItemType.PredefinedFilters => "predefined",
            RecordFilterItemType.Categories => "categories",
            RecordFilterItemType.Countries => "countries",
            RecordFilterItemType.States => "states",
            RecordFilterItemType.Species => "fishspecies",
            RecordFilterItemType.Waters => "bodiesofwater",
            _ => "fishspecies"
        };

        var filterString = GetFilterString(query);
        // The search term is URL-encoded, but filterString is inserted as built. Example: a
        // Species search for lake trout with Country.Id 3 gives
        // filter/fishspecies/?countryId=3&search=lake+trout.
        var url = $"https://general.service.example/api/fishingrecords/filter/{entityType}/?{filterString}&search={WebUtility.UrlEncode(searchTerm)}";

        return await Paginate<FishingRecordFilterModel>(url, pageSize, pagination, cancellationToken);
    }

    #endregion

    #region private

    private string GetFilterString(RecordFilterQuery recordFilter)
    {
        var parameters = recordFilter.EnumerateParameters();

        // Joining no pieces gives an empty string, while the two pieces ownerId=12 and stateId=4
        // give ownerId=12&stateId=4.
        var paramsString = string.Join('&', parameters);

        return paramsString.NullIfEmpty();

    }

    #endregion


    #region http

    private async Task<T> Get<T>(string url, CancellationToken cancellationToken)
    {
        var (response, _, _) = await _restApiService.Get<T>(url, null, true, cancellationToken);

        return response;
    }

    /// <summary>
    /// Requests numberOfItems results after paginationToken using the MobileDelimiter pagination
    /// header naming, and returns the list together with the token read back from the response
    /// headers.
    /// </summary>
    private async Task<(IReadOnlyList<T>, string)> Paginate<T>(string url, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
    {
        var (paginationResult, headers) = await _restApiService.GetPaginated<List<T>>(url,
            numberOfItems,
            PaginationHeaderNames.MobileDelimiter,
            paginationToken,
            null,
            true,
            cancellationToken);

        return (paginationResult, headers.PaginationToken);
    }

    #endregion

}
