/*
 * Declares two overloads listing the communities the logged-in user can post to: one paged with an
 * option to include follows, and one unpaged list chosen by post type.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Communities;

namespace RenvaRex.Core.Services
{
    public interface ICommunityService
    {
        Task<(IList<Community> communities, string paginationToken)> GetCommunitiesLoggedInUserCanPostTo(bool includeFollows, int numbOfItems, string paginationToken, CancellationToken cancellationToken);

        Task<IList<Community>> GetCommunitiesLoggedInUserCanPostTo(EntityType postType, CancellationToken cancellationToken);
    }
}
