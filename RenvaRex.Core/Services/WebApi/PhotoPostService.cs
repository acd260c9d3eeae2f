/*
 * Reads and deletes photo posts under the "photopost/" path, using the inherited rest service and
 * delete helper.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Post;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.WebApi
{
    /// <summary>
    /// Allows handling the creation and retrieveal of <see cref="PhotoPost"/> items.
    /// </summary>
    public class PhotoPostService : ApiService, IPhotoPostService
    {
        public ILog Log { get; }

        public PhotoPostService(IRestService restService, ILog log, INetworking networking, IJsonService jsonService)
            : base(networking, restService, jsonService)
        {
            Log = log;
        }

        public Task<JResponse<PhotoPost>> GetPhotoPostAsync(string postPhotoId, CancellationToken cancellationToken)
        {
            var url = "photopost/" + postPhotoId;

            // Returns the raw JResponse without going through Request, so a Failed status reaches
            // the caller instead of throwing.
            return _restService.GetRequestWithAuthorization<PhotoPost>(url, cancellationToken);
        }

        public async Task<bool> DeleteAsync(string basicPostId, CancellationToken cancellationToken)
        {
            var url = "photopost/" + basicPostId;

            // DeleteData checks connectivity first and throws on a Failed response.
            return await DeleteData<bool>(url, cancellationToken);
        }
    }
}
