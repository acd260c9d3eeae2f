/*
 * Declares fish species lookups: a list by location filtered by salt, fresh and brackish water and
 * by game fish, a paged search, profiles by id or by name, the bodies of water for a species, and
 * follow toggling. The location list and the search wrap their results in JResponse. The search
 * and the bodies-of-water call return a tuple whose token string is left unnamed.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Weather;
using RenvaRex.Core.Services.WebApi;

namespace RenvaRex.Core.Services
{
    public interface IFishSpeciesService
    {
        Task<JResponse<IList<FishSpeciesSummaryModel>>> GetSpeciesByLocation(bool saltWater, bool freshWater, bool brackishWater, bool onlyGameFish, double latitude, double longitude, bool includeFollowStatus, string bodyOfWaterId, CancellationToken cancellationToken);

        /// <summary>
        /// Search takes two separate tokens, paginationToken and searchToken, along with the same
        /// filters as GetSpeciesByLocation, and its location is a Coordinate rather than two
        /// doubles.
        /// </summary>
        Task<(JResponse<IList<FishSpeciesSummaryModel>>, string)> Search(
            string searchTerm,
            string userId,
            bool saltWater,
            bool freshWater,
            bool brackishWater,
            bool onlyGameFish,
            Coordinate location,
            bool includeFollowStatus,
            string bodyOfWaterId,
            int numberOfItems,
            string paginationToken,
            string searchToken,
            CancellationToken cancellationToken);

        Task<FishSpeciesDetailModel> GetFishSpeciesProfileAsync(string fishSpeciesId, CancellationToken cancellationToken);

        Task<FishSpeciesDetailModel> GetFishSpeciesProfileByNameAsync(string name, CancellationToken cancellationToken);

        Task<(IList<BodyOfWaterSummaryModel>, string)> GetBodiesOfWaterForFishSpeciesAsync(string fishSpeciesId, int numberOfItems, Coordinate location, string token, CancellationToken cancellationToken);

        Task<bool> ToggleFollowAsync(string fishSpeciesId, bool followFlag, CancellationToken cancellationToken);
    }
}
