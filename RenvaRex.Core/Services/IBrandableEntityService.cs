/*
 * Declares async calls that list, add, reorder and remove brands on an entity given by entityId;
 * listing pages through a pagination token, while the other calls name a brandId with its
 * BrandType and return a bool.
 */
using RenvaRex.Core.Models.Brands;

namespace RenvaRex.Core.Services;

public interface IBrandableEntityService
{
    Task<IList<BrandListItem>> GetBrandsAsync(string entityId, string paginationToken, CancellationToken cancellationToken);
    Task<bool> AddBrandAsync(string entityId, string brandId, BrandType brandType, CancellationToken cancellationToken);
    Task<bool> ChangeOrderAsync(string entityId, string brandId, BrandType brandType, int order, CancellationToken cancellationToken);
    Task<bool> RemoveAsync(string entityId, string brandId, BrandType brandType, CancellationToken cancellationToken);
}
