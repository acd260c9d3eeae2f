using RenvaRex.Core.Configuration;

namespace RenvaRex.Core.Services.Base
{
    /// <summary>
    /// Base addresses used to build service URLs, read from <see cref="ApiUrls"/>.
    /// </summary>
    public static class EndpointUrl
    {
        public static string GENERAL_FA => ApiUrls.General;

        public static string SEARCH_API_FA => ApiUrls.SearchApi;
    }
}
