/*
 * Every public verb funnels into SendAsync, which rejects an empty URL, fails fast when the
 * networking service reports offline, waits out any token refresh and reads the stored token once.
 * It then runs ExecuteAsync up to three times while the failures are connectivity ones.
 * ExecuteAsync builds one request through IRequestFactory and reads the whole body as text. A
 * first 401 on a call that sent a token refreshes the token and repeats the call, any other failed
 * status becomes ApiServiceException, and a success becomes a RestApiResponse built by ReadBody
 * and ReadHeaders. Protected virtual members let a subclass change headers, content type and token
 * source.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.ReportIssue;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services.Util;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Auth;

namespace RenvaRex.Core.Services.Base
{
    /// <summary>
    /// Sends web API requests over HTTP. Requests are built by IRequestFactory (which also points
    /// them at the configured API address), bodies are (de)serialized with IJsonService, a 401 on
    /// an authorized call refreshes the token once, a failed status becomes ApiServiceException
    /// carrying the error code of the JResponse error body, and connection failures are retried
    /// before ending in NoNetworkConnectionException.
    /// </summary>
    public class RestApiService : IRestApiService
    {
        /// <summary>
        /// Counts attempts, not retries. With 3, a call gets at most two delays, after the first
        /// and second failures, and the third failure ends the loop.
        /// </summary>
        private const int MaxConnectTries = 3;

        private readonly ITokenService _tokenService;
        private readonly HttpClient _httpClient;
        private readonly ILog _loggerService;
        private readonly IRequestFactory _requestFactory;
        private readonly IJsonService _jsonService;
        private readonly IAuthenticationMonitor _authenticationMonitor;
        private readonly INetworking _networking;

        /// <summary>
        /// This constructor leaves _networking null, so SendAsync skips the offline check and goes
        /// straight to the network.
        /// </summary>
        public RestApiService(ITokenService tokenService, HttpClient httpClient, ILog loggerService, IRequestFactory requestFactory,
            IJsonService jsonService, IAuthenticationMonitor authenticationMonitor)
        {
            _tokenService = tokenService;
            _httpClient = httpClient;
            _loggerService = loggerService;
            _requestFactory = requestFactory;
            _jsonService = jsonService;
            _authenticationMonitor = authenticationMonitor;
        }

        /// <summary>
        /// The app's registration: the client comes from the platform factory, and requests fail
        /// fast with NoNetworkConnectionException while the device is offline.
        /// </summary>
        public RestApiService(ITokenService tokenService, IHttpClientFactory httpClientFactory, INetworking networking, ILog loggerService,
            IRequestFactory requestFactory, IJsonService jsonService, IAuthenticationMonitor authenticationMonitor)
            : this(tokenService, httpClientFactory.CreateNativeHttpClient(), loggerService, requestFactory, jsonService, authenticationMonitor)
        {
            _networking = networking;
        }

        public Task<RestApiResponse<T>> Get<T>(string url, Dictionary<string, string> headers = null, bool ignoreNoAuth = true, CancellationToken cancellationToken = default)
        {
            return SendAsync<T>(HttpMethod.Get, url, null, null, headers, ignoreNoAuth, cancellationToken);
        }

        public Task<RestApiResponse<T>> GetPaginated<T>(string url, int numberOfItems, int paginationMode = 0, string paginationToken = null, Dictionary<string, string> headers = null,
            bool ignoreNoAuth = true, CancellationToken cancellationToken = default, bool paginationTokenRequired = false)
        {
            // The caller's dictionary is copied, so the paging entries never leak into it; when
            // headers is null a fresh dictionary is made.
            var pageHeaders = headers == null ? new Dictionary<string, string>() : new Dictionary<string, string>(headers);
            // Invariant culture keeps the values as plain digits: 20 items in mode 3 go out as
            // "20" and "3".
            pageHeaders[PaginationHeaderNames.NumberOfItems] = numberOfItems.ToString(CultureInfo.InvariantCulture);
            pageHeaders[PaginationHeaderNames.Mode] = paginationMode.ToString(CultureInfo.InvariantCulture);
            if (paginationTokenRequired && string.IsNullOrEmpty(paginationToken))
            {
                // The empty header marks a first page that still needs a token. A non-empty token
                // is not set here; it goes to the request factory through the paginationToken
                // argument.
                pageHeaders[PaginationHeaderNames.Token] = string.Empty;
            }

            return SendAsync<T>(HttpMethod.Get, url, null, paginationToken, pageHeaders, ignoreNoAuth, cancellationToken);
        }

        public Task<RestApiResponse<T>> Post<T>(string url, Dictionary<string, string> headers = null, bool ignoreNoAuth = true, CancellationToken cancellationToken = default)
        {
            return SendAsync<T>(HttpMethod.Post, url, null, null, headers, ignoreNoAuth, cancellationToken);
        }

        public Task<RestApiResponse<T>> Post<T, D>(string url, D data = default, Dictionary<string, string> headers = null, bool ignoreNoAuth = true, CancellationToken cancellationToken = default)
        {
            // Serialize turns null data into null content, so calling this with no data sends the
            // same bodiless request as Post<T>.
            return SendAsync<T>(HttpMethod.Post, url, Serialize(data), null, headers, ignoreNoAuth, cancellationToken);
        }

        public Task<RestApiResponse<T>> Put<T>(string url, Dictionary<string, string> headers = null, bool ignoreNoAuth = true, CancellationToken cancellationToken = default)
        {
            return SendAsync<T>(HttpMethod.Put, url, null, null, headers, ignoreNoAuth, cancellationToken);
        }

        public Task<RestApiResponse<T>> Put<T, D>(string url, D data = default, Dictionary<string, string> headers = null, bool ignoreNoAuth = true, CancellationToken cancellationToken = default)
        {
            return SendAsync<T>(HttpMethod.Put, url, Serialize(data), null, headers, ignoreNoAuth, cancellationToken);
        }

        public Task<RestApiResponse<T>> Delete<T>(string url, Dictionary<string, string> headers = null, bool ignoreNoAuth = true, CancellationToken cancellationToken = default)
        {
            return SendAsync<T>(HttpMethod.Delete, url, null, null, headers, ignoreNoAuth, cancellationToken);
        }

        /// <summary>
        /// True for failures to reach the server (socket, DNS, I/O, timeouts), which are worth a
        /// retry; false for server answers and for cancellation asked by the caller.
        /// </summary>
        public static bool IsConnectivityException(Exception ex, CancellationToken cancellationToken)
        {
            // The order of the cases matters only for exceptions that match several of them; each
            // branch returns at once.
            switch (ex)
            {
                case WebException:
                case TimeoutException:
                case SocketException:
                case IOException:
                    return true;
                case HttpRequestException httpRequestException:
                    // A null StatusCode means no HTTP answer arrived. An HttpRequestException that
                    // carries a status is a server answer and is not retried.
                    return httpRequestException.StatusCode == null;
                case OperationCanceledException:
                    // HttpClient reports its own timeout as a cancellation. Only when the caller's
                    // token was not cancelled is the failure counted as connectivity and retried.
                    return !cancellationToken.IsCancellationRequested;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Whether requests carry the app's X headers.
        /// </summary>
        protected virtual bool ShouldAddXHeaders()
        {
            return true;
        }

        /// <summary>
        /// JSON for a body, none without one.
        /// </summary>
        protected virtual string GetContentType(string content)
        {
            // Bodiless verbs pass null content and so send no Content-Type.
            return !string.IsNullOrEmpty(content) ? "application/json" : null;
        }

        protected virtual string GetStoredToken()
        {
            return _tokenService.GetStoredToken();
        }

        private string Serialize<D>(D data)
        {
            return data == null ? null : _jsonService.SerializeObject(data);
        }

        private async Task<RestApiResponse<T>> SendAsync<T>(HttpMethod method, string url, string content, string paginationToken,
            Dictionary<string, string> headers, bool authorize, CancellationToken cancellationToken)
        {
            if (string.IsNullOrEmpty(url))
            {
                // An empty string throws the same ArgumentNullException as null.
                throw new ArgumentNullException(nameof(url));
            }

            // This check runs before logging and token work, and its message differs from the one
            // thrown after the retries are used up.
            if (_networking != null && !_networking.IsInternetConnected)
            {
                throw new NoNetworkConnectionException(Strings.NoNetworkMessage);
            }

            _loggerService?.NativeInfo("TrackRequest", $"{method} {url}");

            string accessToken = null;
            if (authorize)
            {
                // Waiting first keeps the call from reading a token that a running refresh is
                // about to replace. The token read next is reused for every connect try.
                await _tokenService.WaitInProgressTokenRefreshIfAny();
                accessToken = GetStoredToken();
            }

            Exception lastException = null;
            // Trace: a first try that times out is followed by a delay of CreateDelay(1), and a
            // failed second try by CreateDelay(2). If the third try also fails, the loop ends
            // without waiting.
            for (var tries = 1; tries <= MaxConnectTries; tries++)
            {
                try
                {
                    // ApiServiceException from a failed status does not pass the when filter, so
                    // server errors propagate at once and are never retried.
                    return await ExecuteAsync<T>(method, url, content, paginationToken, headers, authorize, accessToken, false, cancellationToken);
                }
                catch (Exception ex) when (IsConnectivityException(ex, cancellationToken))
                {
                    lastException = ex;
                    if (tries < MaxConnectTries)
                    {
                        // The delay honours the caller's token. Cancelling during it ends the call
                        // with the cancellation exception instead of NoNetworkConnectionException.
                        await Task.Delay(_requestFactory.CreateDelay(tries), cancellationToken);
                    }
                }
            }

            // Reached only after all three tries failed on connectivity; the last failure becomes
            // the inner exception.
            throw new NoNetworkConnectionException(Strings.Common_NoNetwork, lastException);
        }

        private async Task<RestApiResponse<T>> ExecuteAsync<T>(HttpMethod method, string url, string content, string paginationToken,
            Dictionary<string, string> headers, bool authorize, string accessToken, bool tokenRefreshed, CancellationToken cancellationToken)
        {
            // Checked at the start of each attempt, including the repeat after a token refresh, so
            // a cancelled caller sends nothing more.
            cancellationToken.ThrowIfCancellationRequested();
            _authenticationMonitor?.EnsureAuthenticatedIfNeeded(authorize);

            // The request and the response are disposed when this attempt returns, which for a
            // refreshed call is after the nested call below has finished.
            using var request = _requestFactory.Create(method, url, content, GetContentType(content), accessToken, paginationToken, headers, ShouldAddXHeaders());
            using var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead, cancellationToken);
            // ResponseContentRead has already buffered the whole body, so this string read does
            // not wait on the network again.
            var body = response.Content == null ? null : await response.Content.ReadAsStringAsync(cancellationToken);

            // One token refresh on the first 401 of a call that sent a token; the call is then
            // repeated with the new token.
            if (response.StatusCode == HttpStatusCode.Unauthorized && authorize && !tokenRefreshed && !string.IsNullOrEmpty(accessToken))
            {
                // The token being replaced is the one this call sent, not a freshly read one.
                string refreshedToken;
                try
                {
                    refreshedToken = await _tokenService.RefreshTokenRequest(accessToken, cancellationToken);
                }
                catch (RefreshTokenException refreshException)
                {
                    // A failed refresh is reported as the original 401, with that status as both
                    // ErrorCode and Status and the refresh failure as the inner exception.
                    throw new ApiServiceException(refreshException.Message, refreshException)
                    {
                        ErrorCode = ((int)response.StatusCode).ToString(CultureInfo.InvariantCulture),
                        Status = ((int)response.StatusCode).ToString(CultureInfo.InvariantCulture),
                        FromURL = url,
                        ResponseHeaders = response.Headers
                    };
                }

                // Passing tokenRefreshed true blocks a second refresh, so a 401 on the repeated
                // call falls through to the failed-status branch and becomes ApiServiceException.
                return await ExecuteAsync<T>(method, url, content, paginationToken, headers, authorize, refreshedToken, true, cancellationToken);
            }

            if (!response.IsSuccessStatusCode)
            {
                throw CreateApiServiceException(url, response, body);
            }

            return new RestApiResponse<T>(ReadBody<T>(body), ReadHeaders(response.Headers), response.StatusCode);
        }

        private T ReadBody<T>(string body)
        {
            if (string.IsNullOrWhiteSpace(body))
            {
                // An empty or whitespace body gives default(T): null for reference types, false
                // for bool and 0 for numbers.
                return default;
            }

            // A plain-text answer read as a string is taken as it is.
            if (typeof(T) == typeof(string) && !body.TrimStart().StartsWith("\""))
            {
                // For example, the body hello is returned unchanged, while a quoted "hello" starts
                // with a quote and goes to the JSON reader.
                return (T)(object)body;
            }

            return _jsonService.DeserializeObject<T>(body);
        }

        /// <summary>
        /// The error body follows the JResponse contract; its ErrorCode, or the HTTP status when
        /// the body has none, becomes the exception's ErrorCode.
        /// </summary>
        private ApiServiceException CreateApiServiceException(string url, HttpResponseMessage response, string body)
        {
            JResponse<object> error = null;
            if (!string.IsNullOrWhiteSpace(body))
            {
                try
                {
                    error = _jsonService.DeserializeObject<JResponse<object>>(body);
                }
                catch (Exception)
                {
                    // Not a JResponse body: the text itself becomes the message.
                }
            }

            // The numeric status, such as "404", is used as the fallback error code and in the
            // fallback message.
            var status = ((int)response.StatusCode).ToString(CultureInfo.InvariantCulture);
            var message = error?.ErrorMessage;
            if (string.IsNullOrEmpty(message))
            {
                // If a JResponse parsed but has no message, the raw body is not used. A 500 with
                // the reason Internal Server Error then reads "500 Internal Server Error calling"
                // followed by the URL.
                message = error == null && !string.IsNullOrWhiteSpace(body) ? body : $"{status} {response.ReasonPhrase} calling {url}";
            }

            // A 400 whose body carries an ErrorCode keeps that code, while one without it gets
            // "400" as its ErrorCode.
            return new ApiServiceException(message)
            {
                ErrorCode = string.IsNullOrEmpty(error?.ErrorCode) ? status : error.ErrorCode,
                Status = status,
                FromURL = url,
                ResponseHeaders = response.Headers
            };
        }

        private static FAResponseHeaders ReadHeaders(HttpResponseHeaders headers)
        {
            // Only the first value of a repeated header is used, and a missing header gives null.
            string Value(string name) => headers.TryGetValues(name, out var values) ? values.FirstOrDefault() : null;

            var moreOlder = Value(PaginationHeaderNames.MoreOlder);
            var token = Value(PaginationHeaderNames.Token);

            // An empty token becomes null, so the last page reads as null whether the header was
            // absent or empty. MoreOlder parses only true or false in any casing, otherwise null.
            // An ads index of "5" becomes 5, and a missing or non-numeric value stays null.
            return new FAResponseHeaders
            {
                PaginationToken = string.IsNullOrEmpty(token) ? null : token,
                PaginationMoreOlder = bool.TryParse(moreOlder, out var more) ? more : null,
                ResponseId = Value(PaginationHeaderNames.ResponseId),
                AdsPlacementIndex = int.TryParse(Value(PaginationHeaderNames.AdsPlacementIndex), NumberStyles.Integer, CultureInfo.InvariantCulture, out var index) ? index : null
            };
        }
    }
}
