/*
 * Fetches one advertisement as a GenericPost through the inherited authorized GET, so a Failed
 * response throws instead of returning.
 */
using RenvaRex.Core.Models.Post;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.WebApi
{
    public class AdvertisementService : ApiService, IAdvertisementService
    {
        public AdvertisementService(INetworking networking, IRestService restService, IJsonService jsonService)
            : base(networking, restService, jsonService)
        {
        }

        public async Task<GenericPost> GetAdvertisementDetail(string id, CancellationToken cancellationToken)
        {
            // The id is appended to the path without URL encoding.
            var url = "advertisement/" + id;

            return await GetData<GenericPost>(url, cancellationToken: cancellationToken);
        }
    }
}
