/*
 * Declares the fish-species operations. The paged ones return items with a pagination string.
 * Species queries can be narrowed by salt water, fresh water, game fish only and a body of water
 * id.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.Catches;
using RenvaRex.Core.Models.FishSpecies;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Fish species: search, profile, catches, waters and following.
    /// </summary>
    public interface IFishSpeciesServiceNew
    {
        /// <summary>
        /// Here the location is a Coordinate and the paging parameter is named token.
        /// </summary>
        Task<(IList<BodyOfWaterSummaryModel> items, string pagination)> GetBodiesOfWaterForFishSpeciesAsync(string fishSpeciesId, int numberOfItems, Coordinate location, string token, CancellationToken cancellationToken);

        /// <summary>
        /// Unlike the tuple-returning methods, this one returns the JResponse envelope around an
        /// ObservableCollection and has no paging.
        /// </summary>
        Task<JResponse<ObservableCollection<FishSpeciesSummaryModel>>> GetSpeciesByLocation(bool saltWater, bool freshWater, bool onlyGameFish, double latitude, double longitude, bool includeFollowStatus, string bodyOfWaterId, CancellationToken cancellationToken);

        Task<FishSpeciesDetailModel> GetFishSpeciesProfileAsync(string fishSpeciesId, CancellationToken cancellationToken);

        Task<(IList<CatchSummaryModel> items, string pagination)> GetFishSpeciesMostRecentCatchesAsync(string fishSpeciesId, int numberOfItems, string token, CancellationToken cancellationToken);

        Task<(IList<CatchSummaryModel> items, string pagination)> GetFishSpeciesTopCatchesAsync(string fishSpeciesId, int numberOfItems, string token, CancellationToken cancellationToken);

        /// <summary>
        /// Takes two tokens: paginationToken for the page, and searchToken, the same pair that
        /// ILocationsSearchService.Search takes.
        /// </summary>
        Task<(IList<FishSpeciesSummaryModel> items, string pagination)> SearchAsync(string searchTerm, string userId, bool saltWater, bool freshWater, bool onlyGameFish, Coordinate location, bool includeFollowStatus, string bodyOfWaterId, int numberOfItems, string paginationToken, string searchToken, CancellationToken cancellationToken);

        Task<bool> ToggleFollowAsync(string fishSpeciesId, bool followFlag, CancellationToken cancellationToken);
    }
}
