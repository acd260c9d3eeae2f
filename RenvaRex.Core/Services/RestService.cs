/*
 * Sends JSON HTTP requests and turns the replies into JResponse<T> results. Every public verb
 * wrapper funnels into Request, which reads the stored token when authentication is wanted and
 * hands off to a retry loop. The loop repeats a single-attempt method on WebException, gives up at
 * once on slow cancellations and timeouts, and turns other exceptions into failed or canceled
 * responses. A single attempt that gets a 401 while holding a token calls itself once with token
 * refresh switched on. Only exhausted retries and timeouts reach the caller, as
 * NoNetworkConnectionException.
 */
using System;
using System.Collections.Generic;
using System.Net;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Services.Util;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Resources;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using RenvaRex.Core.Utilities.Auth;
using System.Diagnostics;
using System.Threading.Tasks;


namespace RenvaRex.Core.Services
{
    public class RestService : IRestService
	{
		/// <summary>
		/// Supplies the stored access token and performs token refreshes and token requests;
		/// Request waits on it before reading a token.
		/// </summary>
		private readonly ITokenService _tokenService;

		private readonly HttpClient _httpClient;

        private readonly ILog _loggerService;
        
        private readonly IRequestFactory _requestFactory;

		private readonly AsyncLock _mutex;

		private readonly IJsonService _jsonService;
        
        private readonly IAuthenticationMonitor _authenticationMonitor;
		
		public IJsonService JsonService
		{
			get
			{
				return this._jsonService;
			}
		}
		
        /// <summary>
        /// Decides which of the exceptions that the retry loop turns into error responses also get
        /// logged.
        /// </summary>
        public IRestServiceLoggingRules LoggingRules { get; }

		public RestService(ITokenService tokenService, HttpClient httpClient, ILog loggerService, IRestServiceLoggingRules loggingRules,
			IRequestFactory requestFactory, IJsonService jsonService, IAuthenticationMonitor authenticationMonitor)
        {
			this._tokenService = tokenService;
            this._httpClient = httpClient;
            this._loggerService = loggerService;
            this._requestFactory = requestFactory;
            this.LoggingRules = loggingRules;
			this._jsonService = jsonService;
            _mutex = new AsyncLock();
            this._authenticationMonitor = authenticationMonitor;
        }

        /// <summary>
        /// Each verb wrapper fixes only the HTTP method and the authenticate flag; Post, Put and
        /// GetRequestAnonymous send no token, and the WithAuthorization variants do.
        /// </summary>
        public async Task<JResponse<T>> PostRequest<T>(string url, string content, CancellationToken cancellationToken, Dictionary<string, string> headers = null)
        {
			return await this.Request<T>(url, HttpMethod.Post, content, null, false, cancellationToken, headers);
		}

        public async Task<JResponse<T>> PostRequestWithAuthorization<T>(string url, string content, CancellationToken cancellationToken, Dictionary<string, string> headers = null)
        {
			return await this.Request<T>(url, HttpMethod.Post, content, null, true, cancellationToken, headers);
		}

		public async Task<JResponse<T>> PutRequest<T>(string url, string content, CancellationToken cancellationToken,
			Dictionary<string, string> headers = null)
        {
			return await this.Request<T>(url, HttpMethod.Put, content, null, false, cancellationToken, headers);
		}

		public async Task<JResponse<T>> PutRequestWithAuthorization<T>(string url, string content, CancellationToken cancellationToken,
			Dictionary<string, string> headers = null)
        {
			return await this.Request<T>(url, HttpMethod.Put, content, null, true, cancellationToken, headers);
		}

		/// <summary>
		/// Only overload that passes a pagination token through to the request factory.
		/// </summary>
		public async Task<JResponse<T>> GetRequestWithAuthorization<T>(string url, string token, CancellationToken cancellationToken,
			Dictionary<string, string> headers = null)
        {
			return await this.Request<T>(url, HttpMethod.Get, null, token, true, cancellationToken, headers);
		}

		public async Task<JResponse<T>> GetRequestWithAuthorization<T>(string url, CancellationToken cancellationToken, Dictionary<string, string> headers = null)
        {
			return await this.Request<T>(url, HttpMethod.Get, null, null, true, cancellationToken, headers);
		}
        
        public async Task<JResponse<T>> GetRequestAnonymous<T>(string url, CancellationToken cancellationToken, Dictionary<string, string> headers = null)
        {
            return await this.Request<T>(url, HttpMethod.Get, null, null, false, cancellationToken, headers);
        }
        
		public async Task<JResponse<T>> DeleteRequestWithAuthorization<T>(string url, CancellationToken cancellationToken,
			Dictionary<string, string> headers = null)
		{
			return await this.Request<T>(url, HttpMethod.Delete, null, null, true, cancellationToken, headers);
		}

		public async Task<JResponse<T>> DeleteRequestWithAuthorization<T>(string url, string content, CancellationToken cancellationToken,
			Dictionary<string, string> headers = null)
		{
			return await this.Request<T>(url, HttpMethod.Delete, content, null, true, cancellationToken, headers);
		}

		/// <summary>
		/// Delegated straight to the token service, so it bypasses the retry loop and returns the
		/// raw HttpResponseMessage.
		/// </summary>
		public async Task<HttpResponseMessage> TokenRequest(string grantType, string username, string password, CancellationToken cancellationToken)
		{
			return await this._tokenService.TokenRequest(grantType, username, password, cancellationToken);
		}

		/// <summary>
		/// Entry point for all wrappers. A token is read only when shouldAuthenticate is set, and
		/// the attempt starts with refresh off and three connection tries.
		/// </summary>
		public async Task<JResponse<T>> Request<T>(string url, HttpMethod method, string content, string paginationToken, bool shouldAuthenticate,
            CancellationToken cancellationToken, Dictionary<string, string> headers = null)
        {
            // An empty URL is rejected too, with the same ArgumentNullException as null.
            if (String.IsNullOrEmpty(url))
                throw new ArgumentNullException("url");
            _loggerService.NativeInfo("TrackRequest", url);
            _loggerService.TrackAction(GetType().Name, "", new Dictionary<string, string> {{"URL", String.Format("{0} {1}", method, url)}});

			string storedToken = null;
			if (shouldAuthenticate)
			{
				// Waits for any token refresh already under way, so the token read next is the one
				// that refresh produced.
				await this._tokenService.WaitInProgressTokenRefreshIfAny();

				storedToken = this._tokenService.GetStoredToken();
			}

			return await ExecuteRequestAsync<T>(url, method, content, paginationToken, storedToken, shouldAuthenticate, false, 3, cancellationToken, headers);
		}

		/// <summary>
		/// Retry loop around a single attempt. A fresh Stopwatch times each try so the catch can
		/// tell a slow cancellation from a quick one.
		/// </summary>
		private async Task<JResponse<T>> ExecuteRequestAsync<T>(string url, HttpMethod method,
			string content, string paginationToken, string accessToken, bool shouldAuthenticate, bool shouldRefreshToken, int maxConnectTries,
			CancellationToken cancellationToken, Dictionary<string, string> headers = null)
		{
			var connectTries = 0;
			Stopwatch requestTime = null;
			Exception lastException = null;

			while (connectTries < maxConnectTries)
			{
				try
				{
					requestTime = new Stopwatch();
					requestTime.Start();

					var response = await ExecuteRequestAsync<T>(url, method, content, paginationToken, accessToken, shouldAuthenticate,
						shouldRefreshToken, cancellationToken, headers);

					requestTime.Stop();

					return response;
				}
				catch (Exception ex)
				{
					lastException = ex;

					requestTime?.Stop();
                    var isCancelRequested = cancellationToken.IsCancellationRequested;
                    
                    // A cancellation that the caller did not ask for and that came after more than
                    // 4000 ms, or any TimeoutException, ends the loop without retrying and falls
                    // through to the no-network exception.
                    if (ex is OperationCanceledException && !isCancelRequested && requestTime?.ElapsedMilliseconds > 4000 ||
                        ex is TimeoutException)
					{
						connectTries = maxConnectTries; // stop current, exit while
						continue;
					}
                    
					else if (ex is WebException)
					{
						// WebException is the only retried case. With maxConnectTries 3, three
						// straight WebExceptions bring connectTries to 3, the loop ends and the
						// last one is wrapped below.
						connectTries++;

						await Task.Delay(200);
					}
                    else
                    {
                        // Every other exception, including the HttpRequestException that a single
                        // attempt rethrows, becomes an error response instead of propagating.
                        if (LoggingRules.ShouldLogException(ex))
                        {
                            this._loggerService.Exception(ex);

                        }

                        var errorResponse = new JResponse<T>();
                        errorResponse.ErrorMessage = ex.Message;
                        errorResponse.FromURL = url;
                        // Canceled when the exception is a cancellation or the caller's token was
                        // signaled, Failed otherwise.
                        errorResponse.Status = (ex is OperationCanceledException || isCancelRequested) ? ResponseStatus.Canceled : ResponseStatus.Failed;
                        
                        return errorResponse;
                    }
				}
			}

			// Reached only after retries run out or a timeout-style exception forced the loop to
			// end; lastException keeps the cause.
			throw new NoNetworkConnectionException(Strings.Common_NoNetwork, lastException);
		}

		/// <summary>
		/// Makes one HTTP round trip. The attempt may refresh the token first and, on a 401, may
		/// call itself once with refresh on.
		/// </summary>
		private async Task<JResponse<T>> ExecuteRequestAsync<T>(string url, HttpMethod method,
			string content, string paginationToken, string accessToken, bool shouldAuthenticate, bool shouldRefreshToken,
			CancellationToken cancellationToken, Dictionary<string, string> headers = null)
		{
            // Throws before any work if the caller already canceled; the retry loop maps that to a
            // Canceled response.
            cancellationToken.ThrowIfCancellationRequested();
			HttpResponseMessage responseMessage =  null;
            JResponse<T> result = null;
            
			var _accessToken = accessToken;
            _authenticationMonitor.EnsureAuthenticatedIfNeeded(shouldAuthenticate);
            
			// Refresh runs only on the 401 retry path and only when there is a token to refresh;
			// the original token is what gets exchanged.
			if (shouldRefreshToken && !string.IsNullOrEmpty(accessToken))
			{
				try
				{
					_accessToken = await this._tokenService.RefreshTokenRequest(accessToken, cancellationToken);
				}
				catch (RefreshTokenException refreshEx)
				{
					// Return fail response instead of exception, so calling method can proccess it.
					return new JResponse<T>
					{
						Status = refreshEx.Status,
						ErrorMessage = refreshEx.Message,
						FromURL = url
					};
				}
			}
            // A content type is set only when there is a body; GET and body-less DELETE requests
            // send none.
            var contentType = !string.IsNullOrEmpty(content) ? "application/json" : null;
            
			try
			{
				TraceUrl(url);

                var request = _requestFactory.Create(method, url, content, contentType, _accessToken, paginationToken, headers, true);

                
                // Returns once headers arrive; the body is read separately below.
                var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
                
				responseMessage = response;

                await Task.Run(() =>
                {
                    // Non-success status codes throw HttpRequestException here, which drives the
                    // 401 handling in the catch.
                    responseMessage.EnsureSuccessStatusCode();
                });
                

                   var jsonString = await responseMessage.Content.ReadAsStringAsync();
                
                               
                // A successful status with an empty body still yields a Failed response, not a
                // deserialization attempt.
                result = string.IsNullOrEmpty(jsonString)
                ? new JResponse<T> 
                { 
                    Status = ResponseStatus.Failed,
                    ErrorMessage = "Empty Response from server calling " + url
                }
                : JsonService.DeserializeObject<JResponse<T>>(jsonString);
			}
            
			catch (HttpRequestException ex)
			{
				// Rethrows when this is already the refresh attempt, when the status is not 401,
				// or when no token was sent. If SendAsync itself threw, responseMessage is null,
				// so the status check fails and the exception is rethrown. Otherwise it retries
				// once with refresh on.
				if (shouldRefreshToken ||
					(responseMessage?.StatusCode != HttpStatusCode.Unauthorized || string.IsNullOrEmpty(accessToken)))
				{
					// if still got unauthorize exception after refresh token, stop retry, throw exception
					throw new HttpRequestException("Failure performing request to " + url + ".\n" + ex.Message, ex);
				}
				else
				{
					// try refresh token once if has 401 error
					return await ExecuteRequestAsync<T>(url, method, content, paginationToken, accessToken, shouldAuthenticate,
						true, cancellationToken, headers);
				}
			}
			finally
			{
                // Stamps URL and headers only on results produced in this call; on the 401 path
                // the recursive call stamps its own result.
                if (result != null)
                {
                    result.FromURL = url;
                    result.ResponseHeaders = responseMessage?.Headers;
                }
                // The response is disposed after the body is read, or after the recursive retry
                // finishes.
                responseMessage?.Dispose();
            }

            return result;
	    }

		private void TraceUrl(string url)
		{
		}
	}
}
