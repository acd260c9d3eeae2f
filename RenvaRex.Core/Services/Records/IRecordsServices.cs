using RenvaRex.Core.Enums;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services.Records;

/// <summary>
/// Values are fixed numbers, so they can be compared with stored data.
/// </summary>
public enum FishingRecordMeasurementType
{
    Weight = 1,
    Length = 2
}

/// <summary>
/// Values are fixed numbers (1, 16, 17), so they can be compared with stored data.
/// </summary>
public enum FishingRecordOwnerType
{
    Organization = 1,
    Group = 16,
    Page = 17
}

/// <summary>
/// Vacant is 0, which is also the default value of this enum.
/// </summary>
public enum FishingRecordStatus
{
    Vacant = 0,
    Active = 1,
    Pending = 2,
    Retired = 3
}

/// <summary>
/// Fishing records for organizations, groups and pages, with history and search. SearchAsync
/// returns the items together with the token for the next page.
/// </summary>
public interface IRecordsServices
{
    /// <summary>Assumes Organization by default for the V2 API calls for GetRecords, GetRecordItemHistory and GetRecordItem, as it is the most common case where we are asking for only records. Previously the only Fishing Records were Organizations, and therefore such data is made available through organization's GET endpoint.</summary>
    /// <remarks>Backwards-compatible version of <see cref="GetRecords(RenvaRex.Core.Enums.EntityType,string,System.Threading.CancellationToken)"/></remarks>
    Task<IReadOnlyList<FishingRecordByOwner>> GetRecords(RecordFilterQuery recordFilter, CancellationToken cancellationToken);

    /// <summary>Returns all available Records</summary>
    /// <remarks>Former <see cref="GetRecords(RecordFilterQuery,System.Threading.CancellationToken)"/></remarks>
    Task<IReadOnlyList<FishingRecordByOwner>> GetRecords(EntityType entityType, string entityId, CancellationToken cancellationToken);

    /// <remarks>Former <see cref="GetRecord(string,string,System.Threading.CancellationToken)"/></remarks>
    Task<IReadOnlyList<FishingRecordHeader>> GetRecordItemHistory(string recordItemId, CancellationToken cancellationToken);

    /// <remarks>Former <see cref="GetRecord(string,string,System.Threading.CancellationToken)"/></remarks>
    Task<FishingRecordDetail> GetRecordItem(string recordItemId, CancellationToken cancellationToken);

    /// <summary>
    /// A blank recordId fetches the record item rather than a specific record.
    /// </summary>
    /// <deprecated>Use <see cref="GetRecordItem"/> and <see cref="GetRecordItemHistory"/> as they facilitate browsing of records history</deprecated>
    Task<FishingRecordDetail> GetRecord(string recordItemId, string recordId, CancellationToken cancellationToken);
    /// <summary>
    /// Returns one page of matches with a pagination string for the next page.
    /// </summary>
    Task<(IReadOnlyList<FishingRecordFilterModel>, string)> SearchAsync(string searchTerm, RecordFilterItemType searchEntityType, RecordFilterQuery query, string pagination, int pageSize, CancellationToken cancellationToken);
}

/// <summary>
/// Entity kinds a record search can target; values are fixed numbers.
/// </summary>
public enum RecordFilterItemType
{
    Organizations = 1,
    PredefinedFilters = 2,
    Countries = 3,
    States = 4,
    Species = 5,
    Waters = 6,
    Categories = 7
}
