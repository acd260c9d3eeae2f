/*
 * Reads and deletes location posts. Detail reads use the "location2" path, while deletes use
 * "location".
 */
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models;
using System.Threading.Tasks;
using System.Threading;

namespace RenvaRex.Core.Services.WebApi
{
    /// <summary>
    /// Allows retrieveal of data from the API regarding <see cref="LocationPost"/>s.
    /// </summary>
    public class PostedLocationsService : ApiService, IPostedLocationsService
    {
        public ILog Log { get; }

        public PostedLocationsService(IRestService restService, ILog log, INetworking networking, IJsonService jsonService)
            : base(networking, restService, jsonService)
        {
            Log = log;
        }

        public Task<JResponse<LocationPost>> GetLocationDetail(string id, CancellationToken cancellationToken)
        {
            var url = "location2" + "/" + id;

            // The raw JResponse is returned without Request's check, so callers must inspect
            // Status themselves.
            return _restService.GetRequestWithAuthorization<LocationPost>(url, cancellationToken);
        }

        public async Task<bool> DeleteAsync(string basicPostId, CancellationToken cancellationToken)
        {
            var url = "location" + "/" + basicPostId;

            // Goes through DeleteData, which requires connectivity and throws on a Failed
            // response.
            return await DeleteData<bool>(url, cancellationToken);
        }
    }
}
