using RenvaRex.Core.Configuration;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Services.Imaging
{
    /// <summary>
    /// The GIPHY client of the app: CoreGiphyService's requests, with the JSON answers read by
    /// IJsonService. Each URL goes through <see cref="ApiUrls.Resolve"/>, so a configured API
    /// address receives these requests too.
    /// </summary>
    public class GiphyService : CoreGiphyService, IGiphyService
    {
        private readonly IJsonService _jsonService;

        /// <summary>
        /// The GIPHY API key; a setting that the app start assigns.
        /// </summary>
        public static string ApiKey { get; set; } = string.Empty;

        public GiphyService(IHttpClientFactory httpClientFactory, IJsonService jsonService)
            : base(httpClientFactory.CreateNativeHttpClient(), ApiKey)
        {
            _jsonService = jsonService;
        }

        protected override Task<TResult> Request<TResult>(string url, CancellationToken cancellationToken)
        {
            return base.Request<TResult>(ApiUrls.Resolve(url), cancellationToken);
        }

        protected override TResult ParseResult<TResult>(string json)
        {
            return _jsonService.DeserializeObject<TResult>(json);
        }
    }
}
