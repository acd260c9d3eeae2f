using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Catches;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Recent and top catches of a body of water or fish species.
    /// </summary>
    public interface IEntityCatchesService
    {
        Task<(IList<CatchSummaryModel> items, string pagination)> GetMostRecentCatchesAsync(string entityId, EntityType entityType, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        Task<(IList<CatchSummaryModel> items, string pagination)> GetTopCatchesAsync(string entityId, EntityType entityType, int numberOfItems, string paginationToken, CancellationToken cancellationToken);
    }
}
