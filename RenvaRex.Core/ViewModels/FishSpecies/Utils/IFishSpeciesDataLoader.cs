/*
 * Loads fish species data: recently used entries, the most common species near a location, and
 * paged search results, all filtered by water type and game fish flags. It can also record a
 * recent use and update a follow status.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Utilities.Preferences;

namespace RenvaRex.Core.ViewModels.FishSpecies.Utils;

public interface IFishSpeciesDataLoader
{
    bool IsRecentlyUsed(string Id);
    IList<RecentlyUsedEntity> GetRecentlyUsed(int numberOfItems);
    Task<IList<FishSpeciesSummaryModel>> GetMostCommonInRegion(bool includeSaltWater, bool includeFreshWater, bool includeBrackishWater, bool onlyGameFish, Coordinate location, bool includeFollowStatus, string bodyOfWaterId, CancellationToken cancellationToken);
    Task AddRecentlyUsed(string Id, string title, string subtitle, Media photo, CancellationToken cancellationToken);
    /// <summary>
    /// Returns one page of results with the token for the next page, and that token is passed back
    /// as paginationToken to get the following page.
    /// </summary>
    Task<(IList<FishSpeciesSummaryModel> fishspecies, string nextPaginationToken)> Search(string searchTerm, bool includeSaltWater, bool includeFreshWater, bool includeBrackishWater, bool onlyGameFish, Coordinate location, bool includeFollowStatus, string bodyOfWaterId, int numberOfItems, string paginationToken, CancellationToken cancellationToken);
    Task TryUpdateFollowStatus(string id, bool isFollowing);
}
