/*
 * Declares the body-of-water operations. The paged ones return a named tuple of items and a
 * pagination string, and take the string from the previous page as their token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.Catches;
using RenvaRex.Core.Models.FishSpecies;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Bodies of water: search, profile, catches, species, followers and following.
    /// </summary>
    public interface IBodyOfWaterServiceNew
    {
        /// <summary>
        /// The search is centred on a latitude and longitude given as plain doubles, while the
        /// profile call takes a Coordinate.
        /// </summary>
        Task<(IList<BodyOfWaterSummaryModel> items, string pagination)> SearchBodyOfWaterAsync(string searchTerm, double latitude, double longitude, int numberOfItems, string token, CancellationToken cancellationToken);

        /// <summary>
        /// Returns every match in one list with no paging, bounded by radius around the point.
        /// </summary>
        Task<IList<BodyOfWaterSummaryModel>> GetAllBodiesOfWaterInCoordinateAsync(double latitude, double longitude, int radius, CancellationToken cancellationToken);

        /// <summary>
        /// Sends a Coordinate along with the water id.
        /// </summary>
        Task<BodyOfWaterDetailModel> GetBodyOfWaterProfileAsync(string waterId, Coordinate coordinate, CancellationToken cancellationToken);

        Task<(IList<CatchSummaryModel> items, string pagination)> GetBodyOfWaterTopCatchesAsync(string waterId, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        Task<(IList<CatchSummaryModel> items, string pagination)> GetBodyOfWaterMostRecentCatchesAsync(string waterId, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        Task<(IList<FishSpeciesSummaryModel> items, string pagination)> GetFishSpeciesForBodyOfWaterAsync(string waterId, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        /// <summary>
        /// Turns a point into a single body-of-water summary rather than a list.
        /// </summary>
        Task<BodyOfWaterSummaryModel> GeocodeBodyOfWaterAsync(double latitude, double longitude, CancellationToken cancellationToken);

        Task<(IList<AnglerSummaryModel> items, string pagination)> GetFollowers(string waterId, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        /// <summary>
        /// Has the same shape as the angler and fish-species ToggleFollowAsync: an id and the bool
        /// followFlag.
        /// </summary>
        Task<bool> ToggleFollowAsync(string waterId, bool followFlag, CancellationToken cancellationToken);
    }
}
