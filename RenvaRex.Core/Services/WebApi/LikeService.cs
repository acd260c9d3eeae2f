/*
 * Pages through the anglers who liked a post, identified by the post id and the post type sent as
 * its integer value.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Services.Base;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.WebApi
{
    public class LikeService : ApiService, ILikeService
    {
        IRestApiService _restApiService;
        public LikeService(INetworking networking, IRestApiService restApiService, IRestService restService, IJsonService jsonService)
            : base(networking, restService, jsonService)
        {
            _restApiService = restApiService;
        }

        public async Task<(IList<AnglerSummaryModel>, string)> GetPostLikes(string postId, EntityType postType, int numberOfItems, string token, CancellationToken cancellationToken)
        {
            // numberOfItems is written here and appended again by GetPaginatedData after "&", so
            // the query carries it twice.
            var url = $"likes?postId={postId}&postType={(int)postType}&numberOfItems={numberOfItems}";

            return await GetPaginatedData<IList<AnglerSummaryModel>>(url, numberOfItems, token, cancellationToken);
        }
    }
}
