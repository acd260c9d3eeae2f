using System;

namespace RenvaRex.Core.Configuration
{
    /// <summary>
    /// The one source of the web API addresses. Each base address ends in a slash and may be
    /// assigned by the app start or a test. When <see cref="Override"/> is set (read once from the
    /// RENVAREX_API_BASE_URL environment variable, or assigned), every request URL is re-based onto
    /// it with its path and query kept, so that all hosts, including those written out in the
    /// services, reach that one server.
    /// </summary>
    public static class ApiUrls
    {
        public const string OverrideVariable = "RENVAREX_API_BASE_URL";

        public static string General { get; set; } = "https://general.service.example/";

        public static string AnglerApi { get; set; } = "https://general.service.example/";

        public static string Map { get; set; } = "https://map.service.example/";

        public static string SearchApi { get; set; } = "https://search.service.example/api/";

        public static string Weather { get; set; } = "https://weather.service.example/";

        /// <summary>
        /// The static map images service (an address with no query).
        /// </summary>
        public static string StaticMaps { get; set; } = "https://maps.googleapis.com/maps/api/staticmap";

        /// <summary>
        /// Base of the relative URLs sent through IRestService; the platform HttpClient carries the
        /// same address.
        /// </summary>
        public static string Rest { get; set; } = "https://api.sample-service.example/api/v1/";

        /// <summary>
        /// Server that receives every request when set; null leaves each request on its own host.
        /// </summary>
        public static Uri Override { get; set; } = ReadOverride();

        /// <summary>
        /// The URL to send: unchanged without an override; with one, the path and query of the
        /// URL (a relative URL taken under <see cref="Rest"/>) appended to the override.
        /// </summary>
        public static string Resolve(string url)
        {
            var target = Override;
            if (target == null || string.IsNullOrEmpty(url))
            {
                return url;
            }

            if (!TryCreateWebUri(url, out var absolute))
            {
                absolute = new Uri(new Uri(Rest), url);
            }

            var pathAndQuery = absolute.GetComponents(UriComponents.PathAndQuery, UriFormat.UriEscaped).TrimStart('/');
            return new Uri(EnsureTrailingSlash(target), pathAndQuery).AbsoluteUri;
        }

        /// <summary>
        /// True for an absolute http or https address (on Unix a bare "/path" would otherwise
        /// parse as an absolute file URI).
        /// </summary>
        public static bool TryCreateWebUri(string url, out Uri uri)
        {
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                return true;
            }

            uri = null;
            return false;
        }

        private static Uri ReadOverride()
        {
            var value = Environment.GetEnvironmentVariable(OverrideVariable);
            return TryCreateWebUri(value, out var uri) ? EnsureTrailingSlash(uri) : null;
        }

        private static Uri EnsureTrailingSlash(Uri uri)
        {
            return uri.AbsoluteUri.EndsWith("/") ? uri : new Uri(uri.AbsoluteUri + "/");
        }
    }
}
