/*
 * Calls the token endpoint to sign in with a username and password and to swap the stored refresh
 * token for a new access token, keeping tokens in preferences. The public RefreshTokenRequest
 * serialises refreshes behind an async lock, and a caller whose token no longer matches the stored
 * one takes the stored token instead of refreshing again. While the private refresh runs it
 * exposes a completion source that WaitInProgressTokenRefreshIfAny hands to other callers; on
 * success it saves the new login response and publishes TokenRefreshedMessage. A failed refresh
 * goes through HandleFailedResponse, which may clear the stored sign-in and redirect to log out,
 * and then throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RenvaRex.Core.Models;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Services.Util;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Utilities.Auth;

namespace RenvaRex.Core.Services
{
    public class TokenService : ITokenService
    {
        #region data

        const string AUTH_URL = "https://general.service.example";
        const string TOKEN_EP = "/api/token";
        /// <summary>
        /// Both the password grant and the refresh grant post to this same URL.
        /// </summary>
        const string EndPoint = AUTH_URL + TOKEN_EP;

        /// <summary>
        /// Held for the whole public refresh, so at most one refresh request runs through it at a
        /// time.
        /// </summary>
        private AsyncLock _mutex;
        /// <summary>
        /// Non-null only while the private refresh runs: created at its start, completed and
        /// cleared in its finally.
        /// </summary>
        private TaskCompletionSource<object> _refreshTokenTcs;

        private IPreferences _preferences;
        private IRedirectService _redirectService;
        private HttpClient _httpClient;
        private ILog _loggerService;
        private IRequestFactory _requestFactory;
        private IFormUrlEncodedBodyBuilder _formUrlEncodedBodyBuilder;
        private IJsonService _jsonService;
        private IAuthenticationMonitor _authenticationMonitor;
        private ILoginResponsePreferencesHelper _loginResponsePreferencesHelper;
        private IFAMvxMessenger _messenger;

        public IJsonService JsonService
        {
            get { return _jsonService; }
        }

        #endregion

        public TokenService(IPreferences preferences, IRedirectService redirectService, HttpClient httpClient, ILog loggerService, 
            IRequestFactory requestFactory, IFormUrlEncodedBodyBuilder formUrlEncodedBodyBuilder, IJsonService jsonService, IAuthenticationMonitor authenticationMonitor,
            ILoginResponsePreferencesHelper loginResponsePreferencesHelper, IFAMvxMessenger messenger)
        {
            _httpClient = httpClient;
            _loggerService = loggerService;
            _preferences = preferences;
            _redirectService = redirectService;
            _requestFactory = requestFactory;
            _formUrlEncodedBodyBuilder = formUrlEncodedBodyBuilder;
            _jsonService = jsonService;
            _authenticationMonitor = authenticationMonitor;
            _loginResponsePreferencesHelper = loginResponsePreferencesHelper;
            _messenger = messenger;
            _mutex = new AsyncLock();
        }

        /// <summary>
        /// An empty grantType or username throws ArgumentNullException; password is not checked.
        /// Responses with 200 or 400 are returned raw, leaving the caller to read the body.
        /// </summary>
        public async Task<HttpResponseMessage> TokenRequest(string grantType, string username, string password, CancellationToken cancellationToken)
        {
            if (string.IsNullOrEmpty(grantType))
            {
                throw new ArgumentNullException(nameof(grantType));
            }

            if (string.IsNullOrEmpty(username))
            {
                throw new ArgumentNullException(nameof(username));
            }

            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            var formContent = new List<KeyValuePair<string, string>>()
            {
                new KeyValuePair<string, string>("grant_type", grantType),
                new KeyValuePair<string, string>("username", username),
                new KeyValuePair<string, string>("password", password),
                new KeyValuePair<string, string>("client_id", _preferences.DeviceInstallationId),
            };

            // Up to three attempts. Only exceptions that RestApiService.IsConnectivityException
            // accepts are retried, after a delay from CreateDelay with the attempt count (1 after
            // the first failure); other exceptions propagate at once.
            var retries = 0;

            while (retries < 3)
            {
                try
                {
                    // Body and request are rebuilt on every attempt because HttpClient refuses to
                    // send the same HttpRequestMessage twice.
                    var encodedContent = _formUrlEncodedBodyBuilder.Build(formContent);
                    var httpRequest = _requestFactory.Create(HttpMethod.Post, EndPoint, encodedContent, "application/x-www-form-urlencoded", allowNullHttpContentReturn: true);

                    var httpResponse = await _httpClient.SendAsync(httpRequest, cancellationToken);
                    // Any other status is logged with its reason and raised as a generic error.
                    if (httpResponse.StatusCode != HttpStatusCode.BadRequest && httpResponse.StatusCode != HttpStatusCode.OK)
                    {
                        RenvaRexLogger.Instance.Error($"{httpResponse.StatusCode}\r\n{httpResponse.ReasonPhrase}\r\n\r\n{httpResponse.Content}");
                        throw new Exception("An unknown error occurred!");
                    }

                    // The stopwatch started before the first attempt, so the elapsed time includes
                    // failed attempts and retry delays.
                    stopWatch.Stop();
                    // Get the elapsed time as a TimeSpan value.
                    TimeSpan ts = stopWatch.Elapsed;
                    if (ts.TotalSeconds > 3)
                    {
                        _loggerService.NativeInfo(nameof(TokenRequest), $"Long running DELETE Request {EndPoint}");
                    }

                    return httpResponse;
                }
                catch (Exception ex) when (RestApiService.IsConnectivityException(ex, cancellationToken))
                {
                    retries++;
                    await Task.Delay(_requestFactory.CreateDelay(retries));
                }
            }

            // Reached only after three connectivity failures in a row.
            throw new Exception("An unknown error occurred!");
        }

        public string GetStoredToken()
        {
            return _preferences.AccessToken;
        }

        /// <summary>
        /// The returned task completes when the running refresh finishes, whatever its outcome,
        /// since the finally always sets it; with no refresh running it is already complete.
        /// </summary>
        public Task WaitInProgressTokenRefreshIfAny()
        {
            return _refreshTokenTcs?.Task ?? Task.FromResult<object>(null);
        }

        /// <summary>
        /// Compares the caller's token with the stored one inside the lock. Two callers holding
        /// token A: the first refreshes and stores B; the second then finds B differs from A and
        /// returns B with no request.
        /// </summary>
        public async Task<string> RefreshTokenRequest(string accessToken, CancellationToken cancellationToken)
        {
            string accessTokenToUse = accessToken;
            using (await _mutex.LockAsync())
            {
                _authenticationMonitor.EnsureAuthenticatedIfNeeded(true);

                string currentTokenFromPreferences = GetStoredToken();

                if (currentTokenFromPreferences != accessTokenToUse)
                {
                    _loggerService.Trace("Another thread refreshed token in paralel, using stored token");
                    accessTokenToUse = currentTokenFromPreferences;
                }
                else
                {
                    var accessTokenResponse = await RefreshTokenRequest(cancellationToken);
                    // HandleFailedResponse always throws, so the lines below run only on success.
                    if (accessTokenResponse.Status != ResponseStatus.Success)
                    {
                        await HandleFailedResponse(accessTokenResponse);
                    }

                    _loggerService.Trace("Refreshed token");

                    accessTokenToUse = accessTokenResponse.Result;
                }
            }

            return accessTokenToUse;
        }

        /// <summary>
        /// A token cancelled before the call yields a Canceled response without a request and
        /// without creating the completion source.
        /// </summary>
        private async Task<JResponse<string>> RefreshTokenRequest(CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return new JResponse<string>() { ErrorMessage = "The operation was canceled.", Status = ResponseStatus.Canceled };
            }

            // Created before the try so the finally always has a source to complete.
            _refreshTokenTcs = new TaskCompletionSource<object>();
            try
            {
                // Missing tokens give a Failed response with no ErrorCode, which
                // HandleFailedResponse treats as a reason to clear preferences and log out.
                if (!IsDataValidToRefreshToken())
                {
                    return new JResponse<string>()
                    {
                        ErrorMessage = "Data is not valid to refresh, a token has failed to refresh and redirecting to login",
                        Status = ResponseStatus.Failed
                    };
                }

                _loggerService.Trace("Refreshing access token");

                var url = $"{EndPoint}";
                var requestContent = new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("grant_type", "refresh_token"),
                    new KeyValuePair<string, string>("refresh_token", _preferences.RefreshToken),
                    new KeyValuePair<string, string>("client_id", _preferences.DeviceInstallationId),
                };

                var encodedContent = _formUrlEncodedBodyBuilder.Build(requestContent);
                var httpRequest = _requestFactory.Create(HttpMethod.Post, url, encodedContent, "application/x-www-form-urlencoded", allowNullHttpContentReturn: true);

                var response = await _httpClient.SendAsync(httpRequest);

                // Validation throws on a body lacking either token or reporting invalid_grant; the
                // catch turns that into a Failed response, so nothing is saved or published.
                if (response.IsSuccessStatusCode)
                {
                    var jsonResponse = await response.Content.ReadAsStringAsync();
                    var loginResponse = JsonService.DeserializeObject<LoginResponse>(jsonResponse);

                    _authenticationMonitor.EnsureAuthenticatedIfNeeded(true);

                    ValidateHttpResponseMessageAndLoginResponse(response, loginResponse, jsonResponse);
                    
                    var result = new JResponse<string>() { Result = loginResponse.AccessToken, Status = ResponseStatus.Success };
                    
                    await _loginResponsePreferencesHelper.SaveLoginResponseToPreferences(loginResponse);

                    _messenger.Publish(new TokenRefreshedMessage(this));

                    return result;
                }

                // ErrorCode holds the numeric status, e.g. 502 gives "502", which
                // HandleFailedResponse treats as keeping the stored sign-in.
                var errorText = response.Content != null ? await response.Content.ReadAsStringAsync() : "There was a problem refreshing the token";
                _loggerService.Error(errorText);

                return new JResponse<string>() { ErrorMessage = errorText, Status = ResponseStatus.Failed, ErrorCode = ((int)response.StatusCode).ToString() };
            }
            catch (Exception ex)
            {
                // These three propagate to the caller, bypassing HandleFailedResponse, so stored
                // tokens stay; any other exception becomes Failed with no ErrorCode and leads to
                // log out.
                if (ex is OperationCanceledException || ex is TimeoutException || ex is WebException)
                {
                    throw;
                }

                _loggerService.Exception(ex);
                return new JResponse<string>() { ErrorMessage = ex.Message, Status = ResponseStatus.Failed };
            }
            finally
            {
                // Releases callers waiting in WaitInProgressTokenRefreshIfAny before the field is
                // cleared.
                _refreshTokenTcs.SetResult(null);
                _refreshTokenTcs = null;
            }
        }

        /// <summary>
        /// Valid only while expiry is more than one minute away: expiry 12:00:30 and now 11:59:45
        /// gives 11:59:30, not later than now, so invalid. No stored expiry counts as invalid.
        /// </summary>
        public bool IsStoredTokenValid()
        {
            if (_preferences.AccessTokenExpirationUtcDate.HasValue)
            {
                return _preferences.AccessTokenExpirationUtcDate.Value.AddMinutes(-1) > DateTime.UtcNow;
            }

            return false;
        }

        /// <summary>
        /// Only ErrorCode "500" or "502", or a Canceled status, keeps the stored sign-in. Any other
        /// code, or none at all, clears it and redirects to log out. Throws in every case.
        /// </summary>
        private async Task HandleFailedResponse(JResponse<string> accessTokenResponse)
        {
            // GetHashCode on these enum values gives their numeric codes, so the list holds "500"
            // and "502", matching how the refresh builds ErrorCode.
            var errorCodeThatClearPreferences = new List<string>()
            {
                HttpStatusCode.InternalServerError.GetHashCode().ToString(), // Internal server error
                HttpStatusCode.BadGateway.GetHashCode().ToString(),
            };

            if (accessTokenResponse != null && accessTokenResponse.Status != ResponseStatus.Canceled && !errorCodeThatClearPreferences.Contains(accessTokenResponse.ErrorCode))
            {
                await SaveEmptyPreferencesAndRedirectToLogOut();
            }

            throw new RefreshTokenException(accessTokenResponse.ErrorMessage, accessTokenResponse.Status);
        }

        /// <summary>
        /// Overwrites stored tokens, user info and expiry with empties; a failure to save is logged
        /// and the redirect still happens.
        /// </summary>
        private async Task SaveEmptyPreferencesAndRedirectToLogOut()
        {
            try
            {
                var emptyLoginResponse = new LoginResponse() { ErrorDescription = string.Empty, AccessToken = string.Empty, RefreshToken = string.Empty, UserInfo = null, AccessTokenExpirationUtcDate = null };
                await _loginResponsePreferencesHelper.SaveLoginResponseToPreferences(emptyLoginResponse);
            }
            catch (Exception ex)
            {
                _loggerService.Exception(ex);
            }

            _redirectService.RedirectToLogOut();
        }

        private bool IsDataValidToRefreshToken()
        {
            // Both the access token and the refresh token must be stored.
            return !string.IsNullOrEmpty(_preferences.AccessToken) && !string.IsNullOrEmpty(_preferences.RefreshToken);
        }

        /// <summary>
        /// On success both tokens must be present; since an empty access token is already rejected,
        /// the invalid-grant check adds only an Error of invalid_grant.
        /// </summary>
        private void ValidateHttpResponseMessageAndLoginResponse(HttpResponseMessage httpResponseMessage, LoginResponse loginResponse, string jsonResponse)
        {
            if (httpResponseMessage.IsSuccessStatusCode)
            {
                if (string.IsNullOrEmpty(loginResponse.AccessToken) || string.IsNullOrEmpty(loginResponse.RefreshToken))
                {
                    throw new Exception("Refresh token response is empty");
                }

                if (IsInvalidGrantLoginResponse(loginResponse))
                {
                    throw new InvalidGrantException($"Error: {Errors.invalid_grant} - StatusCode: {httpResponseMessage.StatusCode} - Response: {jsonResponse}");
                }
            }
            else
            {
                // 401 and 403 always count as invalid grant, 400 only with an invalid_grant body;
                // any other failure raises a general exception.
                if (IsInvalidGranResponse(httpResponseMessage, loginResponse))
                {
                    throw new InvalidGrantException($"Error: {Errors.invalid_grant} - StatusCode: {httpResponseMessage.StatusCode} - Response: {jsonResponse}");
                }

                throw new Exception($"Error: {Errors.invalid_grant} - StatusCode: {httpResponseMessage.StatusCode} - ReasonPhrase: {httpResponseMessage.ReasonPhrase} - Response: {jsonResponse}");
            }
        }

        private bool IsInvalidGranResponse(HttpResponseMessage httpResponseMessage, LoginResponse loginResponse)
        {
            return (httpResponseMessage.StatusCode == HttpStatusCode.BadRequest && IsInvalidGrantLoginResponse(loginResponse))
                || httpResponseMessage.StatusCode == HttpStatusCode.Unauthorized
                || httpResponseMessage.StatusCode == HttpStatusCode.Forbidden;
        }

        /// <summary>
        /// A null response is never invalid grant; otherwise an invalid_grant error or a missing
        /// access token is.
        /// </summary>
        private bool IsInvalidGrantLoginResponse(LoginResponse loginResponse)
        {
            return loginResponse != null && (loginResponse.Error == "invalid_grant" || string.IsNullOrEmpty(loginResponse.AccessToken));
        }
    }
}
