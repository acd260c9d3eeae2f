using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Communities;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// REST calls for the groups and pages the signed-in user can post to, under
    /// api/account/communities.
    /// </summary>
    public class CommunityService : BaseRestApiService, ICommunityService
    {
        public CommunityService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
            : base(networking, restApiService, jsonService) { }

        /// <summary>
        /// includeFollows adds the communities the user follows to those the user is a member of.
        /// </summary>
        public async Task<(IList<Community> communities, string paginationToken)> GetCommunitiesLoggedInUserCanPostTo(bool includeFollows, int numbOfItems, string paginationToken, CancellationToken cancellationToken)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/communities?includeFollows={includeFollows}";
            var (communities, headers) = await _restApiService.GetPaginated<List<Community>>(url, numbOfItems, 0, paginationToken, null, true, cancellationToken);

            return (communities ?? new List<Community>(), headers.PaginationToken);
        }

        /// <summary>
        /// Only the communities that allow posts of that type.
        /// </summary>
        public async Task<IList<Community>> GetCommunitiesLoggedInUserCanPostTo(EntityType postType, CancellationToken cancellationToken)
        {
            var url = $"{BASE_ADDRESS_ANGLERAPI}api/account/communities?postType={(int)postType}";
            var (communities, _) = await _restApiService.Get<List<Community>>(url, null, true, cancellationToken);

            return communities ?? new List<Community>();
        }
    }
}
