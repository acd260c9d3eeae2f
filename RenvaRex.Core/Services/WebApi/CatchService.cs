using System.Collections.ObjectModel;
using Newtonsoft.Json;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Catches;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Post;

namespace RenvaRex.Core.Services.WebApi
{
    /// <summary>
    /// Allows retrieval and updating of <see cref="Catch"/> posts, on the routes of the other post
    /// kinds ("catch2/{id}" for details, "catch/..." for the rest).
    /// </summary>
    public class CatchService : ApiService, ICatchService
    {
        public ILog Log { get; }

        public CatchService(IRestService restService, ILog log, INetworking networking, IJsonService jsonService)
            : base(networking, restService, jsonService)
        {
            Log = log;
        }

        /// <summary>
        /// Returns the raw response, so the caller checks Status itself.
        /// </summary>
        public Task<JResponse<Catch>> GetCatchDetails(string postId, CancellationToken cancellationToken)
        {
            var url = "catch2" + "/" + postId;

            return _restService.GetRequestWithAuthorization<Catch>(url, cancellationToken);
        }

        public Task<JResponse<ObservableCollection<CatchSummaryModel>>> GetRandomCatches(int numberOfItems, CancellationToken cancellationToken)
        {
            var url = $"catch/random?numberOfItems={numberOfItems}";

            return _restService.GetRequestWithAuthorization<ObservableCollection<CatchSummaryModel>>(url, cancellationToken);
        }

        /// <summary>
        /// Fields whose Optional is null are left out of the body, so the server keeps them.
        /// </summary>
        public async Task UpdateAsync(string postId, CatchValuesUpdate catchUpdate)
        {
            var url = "catch" + "/" + postId;
            var content = _jsonService.SerializeObject(catchUpdate, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

            await PutData<object>(url, content, CancellationToken.None);
        }

        public async Task DismissUpdateRecommendationAsync(string postId, CatchProperties catchProperty)
        {
            var url = $"catch/{postId}/recommendations/{(int)catchProperty}";

            await DeleteData<object>(url, CancellationToken.None);
        }
    }
}
