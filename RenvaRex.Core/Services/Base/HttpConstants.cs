using RenvaRex.Core.Configuration;

namespace RenvaRex.Core.Services.Base
{
    /// <summary>
    /// Base addresses of the general and weather APIs, read from <see cref="ApiUrls"/>.
    /// </summary>
    public static class HttpConstants
    {
        public static string FA_GENERAL_API_URL => ApiUrls.General;

        public static string FA_WEATHER_API_URL => ApiUrls.Weather;
    }
}
