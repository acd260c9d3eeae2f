using RenvaRex.Core.DTOs.Resources.Paging;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Errors;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services.Records;

/// <summary>
/// Reads fishing records and record filter options. SearchAsync returns the items together with the
/// token for the next page.
/// </summary>
public interface IRecordsServices 
{
    Task<IReadOnlyList<FishingRecordByOwner>> GetRecords(RecordFilterQuery recordFilter, CancellationToken cancellationToken);

    Task<IReadOnlyList<FishingRecordByOwner>> GetRecords(EntityType entityType, string entityId, CancellationToken cancellationToken);

    Task<IReadOnlyList<FishingRecordHeader>> GetRecordItemHistory(string recordItemId, CancellationToken cancellationToken);
    
    /// <summary>
    /// A blank recordId fetches the record item rather than a specific record.
    /// </summary>
    Task<FishingRecordDetail> GetRecord(string recordItemId, string recordId, CancellationToken cancellationToken);

    Task<FishingRecordDetail> GetRecordItem(string recordItemId, CancellationToken cancellationToken);

    Task<(IReadOnlyList<FishingRecordFilterModel>, string)> SearchAsync(string searchTerm, RecordFilterItemType searchEntityType, RecordFilterQuery query, string pagination, int pageSize, CancellationToken cancellationToken);
}
