using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.TackleGear;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Tackle gear catalogue (manufacturers, product groups, products, search, top lures), the
    /// user's tackle box, custom gear and gear setups.
    /// </summary>
    public interface ITackleGearService
    {
        Task<(IList<TackleGearManufacturer>, string)> GetManufacturers(int? categoryId, int pageSize, string paginationToken, CancellationToken cancellationToken, string searchTerm = null);

        /// <summary>
        /// The manufacturer with that name, or null when there is none.
        /// </summary>
        Task<TackleGearManufacturer> GetManufacturerByNameIfExists(string brandName, CancellationToken cancellationToken);

        Task<(IList<TackleProductGroup>, string)> GetProductGroups(int categoryId, int numberOfItems, string paginationToken = null, string manufacturerName = null,
            string manufacturerId = null, string searchTerm = null, CancellationToken cancellationToken = default);

        /// <summary>
        /// The products (models) of a product group, named by id or by name.
        /// </summary>
        Task<(IList<TackleGearProductSummary>, string)> GetProducts(int numberOfItems, string paginationToken, CancellationToken cancellationToken, int categoryId,
            string productGroupId = null, string productGroupName = null, string manufacturerName = null, string manufacturerId = null);

        Task<(TackleGearSearchResult, string)> Search(string searchTerm, string userId, int numberOfItems, IList<int> categoryIds, CancellationToken cancellationToken,
            string productGroupName = null, string manufacturerName = null, string paginationToken = null);

        Task<(IList<FishSpeciesSummaryModel>, string)> GetTackleGearFishSpecies(string productId, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        Task<IList<TackleGearProduct>> GetTopLuresForFishSpecies(IEnumerable<string> fishSpeciesIds, CancellationToken cancellationToken);

        Task<(IList<UserTackleBoxSummaryModel>, string)> GetMyTackleBox(string userId, int? categoryId, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        Task<bool> RemoveItemFromMyTackleBox(string tackleGearId, CancellationToken cancellationToken);

        /// <summary>
        /// Returns the id of the new product.
        /// </summary>
        Task<string> CreateCustomTackleGear(TackleGearProduct tackleGear, CancellationToken cancellationToken);

        Task<bool> UpdateCustomTackleGear(TackleGearProduct product, CancellationToken cancellationToken);

        Task DeleteCustomTackleGear(string productId, CancellationToken cancellationToken = default);

        Task<bool> CreateEditGearSetup(TackleGearSetup gearSetup, CancellationToken cancellationToken);
    }
}
