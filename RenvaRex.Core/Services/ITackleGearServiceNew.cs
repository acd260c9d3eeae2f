/*
 * Declares the asynchronous tackle gear operations, each taking a CancellationToken. The list
 * methods return a tuple pairing one page of items with a token string, and take a token argument
 * beside a page size (numberOfItems or pageSize). Writes to the tackle box and gear setups report
 * their outcome as a bool, while CreateCustomTackleGear yields a string.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.TackleGear;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Tackle gear catalogue, the user's tackle box and gear setups.
    /// </summary>
    public interface ITackleGearServiceNew
    {
        /// <summary>
        /// Pages through FishSpeciesSummaryModel items for one productId.
        /// </summary>
        Task<(IList<FishSpeciesSummaryModel> fishSpeciesGearRecommendation, string token)> GetTackleGearFishSpecies(string productId, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        /// <summary>
        /// categoryId is nullable, so it may be left out; searchTerm is the only optional argument
        /// and sits after the cancellation token.
        /// </summary>
        Task<(IList<TackleGearManufacturer> fishSpeciesGearRecommendation, string token)> GetManufacturers(int? categoryId, int numberOfItems, string token, CancellationToken cancellationToken, string searchTerm = null);

        Task<TackleGearManufacturer> GetManufacturerByNameIfExists(string brandName, CancellationToken cancellationToken);

        /// <summary>
        /// Only categoryId and numberOfItems are required; the token, manufacturer name or id and
        /// search term default to null.
        /// </summary>
        Task<(IList<TackleProductGroup> tacklegearProductGroups, string token)> GetProductGroups(int categoryId,
            int numberOfItems, string token = null, string manufacturerName = null, string manufacturerId = null,
            string searchTerm = null, CancellationToken cancellationToken = default);

        /// <summary>
        /// The cancellation token comes before the required categoryId here, so positional calls
        /// must keep this order.
        /// </summary>
        Task<(IList<TackleGearProductSummary> tacklegearProductSummaries, string token)> GetModelsForProductGroup(int numberOfItems, string token, CancellationToken cancellationToken,
            int categoryId, string productGroupId = null, string productGroupName = null, string manufacturerName = null, string manufacturerId = null);

        /// <summary>
        /// Returns the product inside a JResponse wrapper, whereas GetTackleGearDetail returns the
        /// bare TackleGearProduct.
        /// </summary>
        Task<JResponse<TackleGearProduct>> GetTackleGearItemByProductId(string id, CancellationToken cancellationToken);

        Task<(IList<UserTackleBoxSummaryModel> fishSpeciesGearRecommendation, string paginationToken)> GetMyTackleBox(string userId, int? categoryId, int numberOfItems, string token,
            CancellationToken cancellationToken);

        Task<(IList<TackleGearSetup> tackleGearSetups, string paginationToken)> GetGearSetups(string userId, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        /// <summary>
        /// Adding needs the categoryId as well as the gear id; removal takes the gear id alone.
        /// </summary>
        Task<bool> AddItemToMyTackleBox(int categoryId, string tackleGearId, CancellationToken cancellationToken);

        Task<bool> RemoveItemFromMyTackleBox(string tackleGearId, CancellationToken cancellationToken);

        /// <summary>
        /// The tuple's string is the page token; categoryIds is a list, so several categories go
        /// into one search.
        /// </summary>
        Task<(TackleGearSearchResult, string)> Search(string searchTerm, string userId, int numberOfItems,
            IList<int> categoryIds, CancellationToken cancellationToken, string productGroupName = null,
            string manufacturerName = null, string token = null);

        Task<TackleGearProduct> GetTackleGearDetail(string productId, CancellationToken cancellationToken);

        Task<string> CreateCustomTackleGear(TackleGearProduct tackleGear, CancellationToken cancellationToken);

        Task<bool> UpdateCustomTackleGear(TackleGearProduct product, CancellationToken cancellationToken);

        /// <summary>
        /// Returns a dictionary keyed by int for the entity named by entityType and entityId.
        /// </summary>
        Task<Dictionary<int, TackleGearProductSummaryByCategory>> GetTackleGearProductsGroupedByCategory(EntityType entityType, string entityId, CancellationToken cancellationToken);

        Task<(IList<TackleGearProduct> TackleGearProducts, string PaginationToken)> GetTackleGearProductsBy(EntityType type, string entityId, int categoryId, string paginationToken, int pageSize, CancellationToken cancellationToken);

        Task<bool> CreateEditGearSetup(TackleGearSetup gearSetup, CancellationToken cancellationToken);

        Task<bool> DeleteGearSetup(string gearSetupId, CancellationToken cancellationToken);
    }
}
