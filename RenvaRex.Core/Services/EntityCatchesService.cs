/*
 * Routes catch-list requests for an entity to the body-of-water or fish-species service according
 * to EntityType, passing the id, page size, pagination token and cancellation token through
 * unchanged. It adds no logic besides this dispatch, and the injected service for the matching
 * branch must be non-null.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Catches;

namespace RenvaRex.Core.Services
{
    public class EntityCatchesService : IEntityCatchesService
    {
        private readonly IBodyOfWaterServiceNew _bodyOfWaterService;
        private readonly IFishSpeciesServiceNew _fishSpeciesService;

        public EntityCatchesService(IBodyOfWaterServiceNew bodyOfWaterService, IFishSpeciesServiceNew fishSpeciesService)
        {
            _bodyOfWaterService = bodyOfWaterService;
            _fishSpeciesService = fishSpeciesService;
        }

        /// <summary>
        /// Any EntityType other than BodyOfWater or FishSpecies falls out of the switch, and the
        /// method then returns an already-completed task holding (null, null), so callers must
        /// check items for null rather than expect an empty list.
        /// </summary>
        public Task<(IList<CatchSummaryModel> items, string pagination)> GetMostRecentCatchesAsync(string entityId, EntityType entityType, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            switch (entityType)
            {
                case EntityType.BodyOfWater:
                    return _bodyOfWaterService.GetBodyOfWaterMostRecentCatchesAsync(entityId, numberOfItems, paginationToken, cancellationToken);
                case EntityType.FishSpecies:
                    return _fishSpeciesService.GetFishSpeciesMostRecentCatchesAsync(entityId, numberOfItems, paginationToken, cancellationToken);
            }

            return Task.FromResult<(IList<CatchSummaryModel> items, string pagination)>((null, null));
        }

        /// <summary>
        /// Same dispatch as the most-recent method, mapped to each service's top-catches endpoint.
        /// </summary>
        public Task<(IList<CatchSummaryModel> items, string pagination)> GetTopCatchesAsync(string entityId, EntityType entityType, int numberOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            switch (entityType)
            {
                case EntityType.BodyOfWater:
                    return _bodyOfWaterService.GetBodyOfWaterTopCatchesAsync(entityId, numberOfItems, paginationToken, cancellationToken);
                case EntityType.FishSpecies:
                    return _fishSpeciesService.GetFishSpeciesTopCatchesAsync(entityId, numberOfItems, paginationToken, cancellationToken);
            }

            return Task.FromResult<(IList<CatchSummaryModel> items, string pagination)>((null, null));
        }
    }
}
