/*
 * Declares the paged follow lookups. Each returns a list with a string token for the next page.
 * Only the angler and mixed-entity lookups take excludeMembersOf.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Enums;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// What a user follows and who follows them, one page at a time.
    /// </summary>
    public interface IFollowServiceNew
    {
        /// <summary>
        /// entityType chooses the kind of entity, hence the IFollowableEntity list. The other
        /// methods return concrete models.
        /// </summary>
        Task<(IList<IFollowableEntity>, string)> GetUserFollowingAsync(EntityType entityType, string userId, string searchTerm, string excludeMembersOf, int numberItems, string paginationToken, CancellationToken cancellationToken);

        Task<(IList<AnglerSummaryModel>, string)> GetUserFollowingAnglersAsync(string userId, string searchTerm, string excludeMembersOf, int numberOfItems, string token, CancellationToken cancellationToken);

        Task<(IList<FishSpeciesSummaryModel>, string)> GetUserFollowingFishSpeciesAsync(string userId, string searchTerm, int numberOfItems, string token, CancellationToken cancellationToken);

        Task<(IList<BodyOfWaterSummaryModel>, string)> GetUserFollowingBodiesOfWaterAsync(string userId, string searchTerm, int numberOfItems, string token, CancellationToken cancellationToken);

        /// <summary>
        /// Followers come back as angler summaries, so this lookup has no searchTerm and no entity
        /// type.
        /// </summary>
        Task<(IList<AnglerSummaryModel>, string)> GetUserFollowerAnglersAsync(string userId, int numberOfItems, string token, CancellationToken cancellationToken);
    }
}
