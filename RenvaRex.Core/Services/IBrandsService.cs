/*
 * Declares brand lookups scoped to an entity: a top-brands list for a brand type, a search that
 * returns a token with its results, and a missing-brand report that yields a bool.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Brands;

namespace RenvaRex.Core.Services
{
    public interface IBrandsService
    {
        Task<ObservableCollection<BrandSearchItem>> GetTopBrandsAsync(BrandType brandType, string entityId, EntityType entityType, int numberOfItems, CancellationToken cancellationToken);

        Task<(IList<BrandSearchItem> brands, string paginationToken)> SearchAsync(string searchTerm, BrandType brandType, string entityId, EntityType entityType, string userId, string token, int numberOfItems, CancellationToken cancellationToken);

        Task<bool> ReportMissingAsync(AddMissingBrandModel model, CancellationToken cancellationToken);
    }
}
