/*
 * Builds Giphy API request URLs, fetches them through the shared HttpClient and hands the response
 * text to the subclass's ParseResult. Each public endpoint method joins an endpoint path with
 * ToQueryString and then calls Request. Request first checks HttpResponseCache, keyed by the full
 * URL, for text stored less than ten seconds ago. On a miss it performs a GET, requires a success
 * status, stores the body and parses it. EnumerateParameters always emits api_key first, then adds
 * pairs according to the parameter interfaces the object implements.
 */
using System.Net;
using RenvaRex.Core.Services.Imaging.Giphy;

namespace RenvaRex.Core.Services.Imaging
{
    /// <summary>
    /// Holds the last response text for each URL along with the time it was stored. GetCache treats
    /// stale entries as absent but leaves them in the dictionary, and Add overwrites them.
    /// </summary>
    public class HttpResponseCache
    {
        private object _lock = new object();

        /// <summary>
        /// Entries are served while now minus the stored time is at most 10 s, so an entry read
        /// after 10.5 s yields null.
        /// </summary>
        private readonly TimeSpan _duration = new TimeSpan(0, 0, 10);

        public Dictionary<string, (DateTime lastTime, string data)> _cache = new Dictionary<
            string,
            (DateTime lastTime, string data)
        >();

        /// <summary>
        /// Returns null for an unknown URL or a stale entry. Age is measured with the local
        /// DateTime.Now, so a change to the system clock shifts when entries expire.
        /// </summary>
        public string? GetCache(string url)
        {
            lock (_lock)
            {
                if (!_cache.ContainsKey(url))
                    return null;

                var (lastTime, result) = _cache[url];
                if (DateTime.Now - lastTime > _duration)
                    return null;

                return result;
            }
        }

        public void Add(string url, string value)
        {
            lock (_lock)
            {
                // Uses indexer assignment, so a repeated URL replaces the older entry and resets
                // its timestamp instead of throwing as Dictionary.Add would.
                _cache[url] = (DateTime.Now, value);
            }
        }
    }

    /// <summary>
    /// Subclasses supply only ParseResult, and every public endpoint method here goes through
    /// Request.
    /// </summary>
    public abstract class CoreGiphyService
    {
        protected const string BaseUrl = "https://api.giphy.com/";
        protected const string BaseGif = "v1/gifs";
        protected const string BaseSticker = "v1/stickers";
        protected readonly HttpClient _httpClient;
        protected readonly string _authKey;
        protected readonly HttpResponseCache _responseCache = new HttpResponseCache();

        public CoreGiphyService(HttpClient httpClient, string authKey)
        {
            _authKey = authKey;
            _httpClient = httpClient;
        }

        public async Task<GiphyStringResult> TrendingSearchTermsAsync(
            CancellationToken cancellationToken
        )
        {
            return await Request<GiphyStringResult>(
                "https://api.giphy.com/v1/trending/searches",
                cancellationToken
            );
        }

        public async Task<GiphySearchResult> GifSearchAsync(
            SearchParameter searchParameter,
            CancellationToken cancellationToken
        )
        {
            return await Request<GiphySearchResult>(
                "https://api.giphy.com/v1/gifs/search" + ToQueryString(searchParameter),
                cancellationToken
            );
        }

        public async Task<GiphySearchResult> StickerSearchAsync(
            SearchParameter searchParameter,
            CancellationToken cancellationToken
        )
        {
            return await Request<GiphySearchResult>(
                "https://api.giphy.com/v1/stickers/search" + ToQueryString(searchParameter),
                cancellationToken
            );
        }

        public async Task<GiphyIdResult> TranslateIntoGifAsync(
            TranslateParameter translateParameter,
            CancellationToken cancellationToken
        )
        {
            return await Request<GiphyIdResult>(
                "https://api.giphy.com/v1/gifs/translate" + ToQueryString(translateParameter),
                cancellationToken
            );
        }

        public async Task<GiphyIdResult> TranslateIntoStickerAsync(
            TranslateParameter translateParameter,
            CancellationToken cancellationToken
        )
        {
            return await Request<GiphyIdResult>(
                "https://api.giphy.com/v1/stickers/translate" + ToQueryString(translateParameter),
                cancellationToken
            );
        }

        public async Task<GiphySearchResult> TrendingGifsAsync(
            TrendingParameter trendingParameter,
            CancellationToken cancellationToken
        )
        {
            return await Request<GiphySearchResult>(
                "https://api.giphy.com/v1/gifs/trending" + ToQueryString(trendingParameter),
                cancellationToken
            );
        }

        public async Task<GiphySearchResult> TrendingStickersAsync(
            TrendingParameter trendingParameter,
            CancellationToken cancellationToken
        )
        {
            return await Request<GiphySearchResult>(
                "https://api.giphy.com/v1/stickers/trending" + ToQueryString(trendingParameter),
                cancellationToken
            );
        }

        public async Task<GiphyIdResult> GetGifByIdAsync(
            string id,
            CancellationToken cancellationToken
        )
        {
            // The id is inserted as given, without URL encoding, and ToQueryString() with no
            // parameter adds only the key. For example, "abc" becomes
            // ".../v1/gifs/abc?api_key=<key>".
            return await Request<GiphyIdResult>(
                $"{BaseUrl}{BaseGif}/{id}{ToQueryString()}",
                cancellationToken
            );
        }

        public async Task<GiphyIdsResult> GetGifsByIdsAsync(
            IEnumerable<string> ids,
            CancellationToken cancellationToken
        )
        {
            // EnumerateParameters joins these ids with commas, so ["a","b"] is sent as ids=a,b.
            var idsParameter = new IdsParameter() { Ids = ids };
            return await Request<GiphyIdsResult>(
                "https://api.giphy.com/v1/gifs" + ToQueryString(idsParameter),
                cancellationToken
            );
        }

        protected virtual async Task<TResult> Request<TResult>(
            string url,
            CancellationToken cancellationToken
        )
            where TResult : class
        {
            // The cache key is the whole URL, including the key and every parameter, so requests
            // that differ in any parameter are cached separately.
            var cache = _responseCache.GetCache(url);
            // A cached blank or whitespace string counts as a miss and triggers a new request.
            if (cache != null && !string.IsNullOrWhiteSpace(cache))
            {
                return ParseResult<TResult>(cache);
            }
            using var response = await _httpClient.GetAsync(url, cancellationToken);
            // A cancellation requested while the GET was completing still throws here, before the
            // body is read or cached.
            cancellationToken.ThrowIfCancellationRequested();

            // A non-success status throws at this point, so failed responses are never stored in
            // the cache.
            response.EnsureSuccessStatusCode();
            var json = await response.Content.ReadAsStringAsync()!;
            // The text is cached before it is parsed, so if ParseResult throws, the same text is
            // parsed again on the next call within ten seconds.
            _responseCache.Add(url, json);
            return ParseResult<TResult>(json);
        }

        /// <summary>
        /// Receives the raw response body and must turn it into TResult. Every successful Request,
        /// whether cached or fresh, ends here.
        /// </summary>
        protected abstract TResult ParseResult<TResult>(string json);

        protected string ToQueryString(IParameter? parameter = null)
        {
            // Keys and values are joined without encoding here; only Phrase and Query are encoded,
            // upstream in EnumerateParameters. With no parameter the result is "?api_key=<key>".
            var parametersAsString = EnumerateParameters(parameter).Select(c => c.Key + '=' + c.Value);
            return '?' + string.Join('&', parametersAsString);
        }

        protected IEnumerable<(string Key, string Value)> EnumerateParameters(
            IParameter? parameter
        )
        {
            // The key is yielded unconditionally, so it is the first pair in every query string
            // this class builds.
            yield return ("api_key", _authKey);

            // A parameter may implement several interfaces, and each adds its pairs in this fixed
            // order. With rating None, an empty format, limit 25, offset 0 and query "funny
            // cats", the result is "?api_key=…&limit=25&offset=0&q=funny+cats".
            if (parameter is ISharedParameters shared)
            {
                if (shared.Rating != Rating.None)
                {
                    yield return ("rating", shared.Rating.ToFriendlyString());
                }

                if (!string.IsNullOrEmpty(shared.Format))
                {
                    yield return ("fmt", shared.Format);
                }
            }

            if (parameter is ITranslateParameter translate)
            {
                // WebUtility.UrlEncode turns spaces into '+' and percent-encodes reserved
                // characters.
                yield return ("s", WebUtility.UrlEncode(translate.Phrase));
            }

            if (parameter is IOffsetLimitParameter limit)
            {
                yield return ("limit", limit.Limit.ToString());
                yield return ("offset", limit.Offset.ToString());
            }

            if (parameter is ISearchParameter search)
            {
                yield return ("q", WebUtility.UrlEncode(search.Query));
            }

            if (parameter is IIdParameter id)
            {
                // A null Ids produces an empty "ids=" pair. The ids themselves are not encoded.
                yield return ("ids", string.Join(",", id.Ids ?? new string[0]));
            }
        }
    }
}
