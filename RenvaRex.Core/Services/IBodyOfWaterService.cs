/*
 * Declares the asynchronous operations for bodies of water: searching, map queries by bounding
 * box, nearby waters, underwater structures and access points for one water, its profile and fish
 * species, lookup from a coordinate, follow toggling and geography retrieval. Each list method
 * takes an item count and a token string and returns a tuple of items and a token, so long results
 * come back over repeated calls. Every method takes a CancellationToken as its last parameter.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.Services
{
    public interface IBodyOfWaterService
    {
        /// <summary>
        /// Obsolete without its error flag still lets callers compile, each getting a warning.
        /// </summary>
        [Obsolete("This is not used at all, but deleting it will require a lot of changes to fully remove.")]
        Task<(IList<BodyOfWaterSummaryModel> bodies, string paginationToken)> SearchBodyOfWaterAsync(string searchTerm, double lat, double lon, int numberOfItems, string token, CancellationToken cancellationToken);

        /// <summary>
        /// Besides the map region and token, this list also filters by a list of species strings.
        /// </summary>
        Task<(IList<BodyOfWaterMapItemDetail> bodies, string paginationToken)> GetBodyOfWaterByBoundingBox(MapRegion mapRegion, Models.Coordinate myLocation, IList<string> fishSpecies, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        Task<(IList<BodyOfWaterSummaryModel> bodyOfWaters, string paginationToken)> GetNearbyWatersAsync(string waterId, int numberOfItems, Models.Coordinate location, string token, CancellationToken cancellationToken);

        Task<(IList<BodyOfWaterPlace> groups, string paginationToken)> GetUnderwaterStructures(string waterId, Models.Coordinate myLocation, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        Task<(IList<BodyOfWaterPlace> groups, string paginationToken)> GetAccessPoints(string waterId, Models.Coordinate myLocation, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        Task<BodyOfWaterDetailModel> GetBodyOfWaterProfileAsync(string waterId, Models.Coordinate coordinate, CancellationToken cancellationToken);

        Task<(IList<FishSpeciesSummaryModel> species, string paginationToken)> GetFishSpeciesForBodyOfWaterAsync(string waterId, int numberOfItems, string paginationToken, CancellationToken cancellationToken);

        Task<BodyOfWaterSummaryModel> GeocodeBodyOfWaterAsync(double latitude, double longitude, CancellationToken cancellationToken);

        Task<bool> ToggleFollowAsync(string waterId, bool followFlag, CancellationToken cancellationToken);

        Task<string> GetGeography(string id, CancellationToken cancellationToken);
    }
}
