using RenvaRex.Core.Configuration;

namespace RenvaRex.Core.Services.Base
{
    /// <summary>
    /// Base of the services that call the web API through IRestApiService.
    /// </summary>
    public abstract class BaseRestApiService
    {
        protected readonly INetworking _networking;
        protected readonly IRestApiService _restApiService;
        protected readonly IJsonService _jsonService;

        protected BaseRestApiService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
        {
            _networking = networking;
            _restApiService = restApiService;
            _jsonService = jsonService;
        }

        protected IRestApiService RestApiService => _restApiService;

        /// <summary>
        /// Base address of the angler API, ending in a slash.
        /// </summary>
        protected string BASE_ADDRESS_ANGLERAPI => ApiUrls.AnglerApi;
    }
}
