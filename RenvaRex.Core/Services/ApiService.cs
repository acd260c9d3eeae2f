/*
 * Base class that turns REST calls into typed results for the services derived from it. Each
 * helper builds or takes a URL and hands a delegate to Request, which awaits the rest-service call
 * and throws ApiServiceException when the envelope's status is Failed. The helper then unwraps
 * Result, plus the pagination block or continuation token for paged reads. Authorized helpers call
 * the *WithAuthorization methods and anonymous ones call the plain requests. Only the
 * typed-payload put/post overloads, PutDataAnonymous and DeleteData check connectivity and throw
 * NoNetworkConnectionException before sending. The typed overloads serialize their payload and
 * then delegate to the string overloads.
 */
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Models;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Utilities;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services
{
    public class ApiService
    {
        /// <summary>
        /// Shared with derived classes; the connectivity flag is read before a request is built,
        /// not while it runs.
        /// </summary>
        protected readonly INetworking _networking;
        protected readonly IRestService _restService;
        protected readonly IJsonService _jsonService;

        public ApiService(INetworking networking, IRestService restService, IJsonService jsonService)
        {
            _networking = networking;
            _restService = restService;
            _jsonService = jsonService;
        }

        /// <summary>
        /// Returns only Result. A Failed response surfaces as ApiServiceException from Request, and
        /// no connectivity check happens here.
        /// </summary>
        protected async Task<T> GetData<T>(string url, CancellationToken cancellationToken)
        {
            return (await Request<T>(() =>
            {
                return _restService.GetRequestWithAuthorization<T>(url, cancellationToken);
            })).Result;
        }

        /// <summary>
        /// direction is appended as a plain number, and the response's pagination block is returned
        /// alongside the result.
        /// </summary>
        protected async Task<(T result, Pagination pagination)> GetPaginatedData<T>(string url, int numberOfItems, int direction, string token, CancellationToken cancellationToken, Dictionary<string, string> headers = null)
        {
            // Appends the paging parameters to any query the URL already has: "angler/x?id=1" gets
            // "&token=…", while a bare path gets "?token=…". The token is URL-encoded, and a null
            // token becomes an empty value.
            var seperator = url.Contains("?") ? "&" : "?";
            url = url + $"{seperator}token={WebUtility.UrlEncode(token)}&numberOfItems={numberOfItems}&direction={direction}";
            var response = await Request<T>(() =>
            {
                return _restService.GetRequestWithAuthorization<T>(url, cancellationToken, headers);
            });
            return (response.Result, response.Pagination);
        }
        /// <summary>
        /// Builds the query the same way but without direction, and returns the response's
        /// continuation token for fetching the next page.
        /// </summary>
        protected async Task<(T result, string token)> GetPaginatedData<T>(string url, int numberOfItems, string token, CancellationToken cancellationToken, Dictionary<string, string> headers = null)
        {
            var seperator = url.Contains("?") ? "&" : "?";
            url = url + $"{seperator}token={WebUtility.UrlEncode(token)}&numberOfItems={numberOfItems}";
            var response = await Request<T>(() =>
            {
                return _restService.GetRequestWithAuthorization<T>(url, cancellationToken, headers);
            });
            return (response.Result, response.Token);
        }

        /// <summary>
        /// Builds the URL exactly as the authorized variant does, but sends it through
        /// GetRequestAnonymous.
        /// </summary>
        protected async Task<(T result, string token)> GetAnonymousPaginatedData<T>(string url, int numberOfItems, string token, CancellationToken cancellationToken, Dictionary<string, string> headers = null)
        {
            var seperator = url.Contains("?") ? "&" : "?";
            url = url + $"{seperator}token={WebUtility.UrlEncode(token)}&numberOfItems={numberOfItems}";
            var response = await Request<T>(() =>
            {
                return _restService.GetRequestAnonymous<T>(url, cancellationToken, headers);
            });
            return (response.Result, response.Token);
        }

        /// <summary>
        /// Central error gate: a Failed status becomes ApiServiceException carrying the error code,
        /// source URL and response headers. Any other status, Canceled included, is returned
        /// unchanged to the caller.
        /// </summary>
        protected async Task<JResponse<T>> Request<T>(Func<Task<JResponse<T>>> func)
        {
            var response = await func();
            if (response.Status == ResponseStatus.Failed)
            {
                throw new ApiServiceException(response.ErrorMessage)
                {
                    ErrorCode = response?.ErrorCode,
                    FromURL = response?.FromURL,
                    ResponseHeaders = response.ResponseHeaders
                };
            }
            return response;
        }

        /// <summary>
        /// Sends the already serialized body unchanged with authorization, and does not check
        /// connectivity at this level.
        /// </summary>
        protected async Task<T> PutData<T>(string url, string serializedData, CancellationToken cancellationToken, Dictionary<string, string> headers = null)
        {
            return (await Request<T>(() =>
            {
                return _restService.PutRequestWithAuthorization<T>(url, serializedData, cancellationToken, headers);
            })).Result;
        }

        /// <summary>
        /// Checks connectivity before serializing. A null payload is sent as a null body, not as
        /// the JSON text for null.
        /// </summary>
        protected async Task<T> PutData<T, D>(string url, D data, CancellationToken cancellationToken) where D : class
        {
            if (!_networking.IsInternetConnected)
            {
                throw new NoNetworkConnectionException(Strings.NoNetworkMessage);
            }

            var serializedData = data == null ? null : _jsonService.SerializeObject(data);

            return await PutData<T>(url, serializedData, cancellationToken);
        }

        /// <summary>
        /// Unauthenticated PUT that checks connectivity and passes the content through as given.
        /// </summary>
        protected async Task<T> PutDataAnonymous<T>(string url, string content, CancellationToken cancellationToken, Dictionary<string, string> headers = null)
        {
            if (!_networking.IsInternetConnected)
            {
                throw new NoNetworkConnectionException(Strings.NoNetworkMessage);
            }

            return (await Request<T>(() =>
            {
                return _restService.PutRequest<T>(url, content, cancellationToken, headers);
            })).Result;
        }

        /// <summary>
        /// Authorized POST of a pre-serialized body, with no connectivity check at this level.
        /// </summary>
        protected async Task<T> PostData<T>(string url, string serializedData, CancellationToken cancellationToken, Dictionary<string, string> headers = null)
        {
            return (await Request<T>(() =>
            {
                return _restService.PostRequestWithAuthorization<T>(url, serializedData, cancellationToken, headers);
            })).Result;
        }

        /// <summary>
        /// Checks connectivity, serializes a non-null payload, and then posts through the string
        /// overload.
        /// </summary>
        protected async Task<T> PostData<T, D>(string url, D data, CancellationToken cancellationToken) where D : class
        {
            if (!_networking.IsInternetConnected)
            {
                throw new NoNetworkConnectionException(Strings.NoNetworkMessage);
            }

            var serializedData = data == null ? null : _jsonService.SerializeObject(data);

            return await PostData<T>(url, serializedData, cancellationToken);
        }

        /// <summary>
        /// Unauthenticated POST with no connectivity check; the typed overload below adds one.
        /// </summary>
        protected async Task<T> PostDataAnonymous<T>(string url, string serializedData, CancellationToken cancellationToken, Dictionary<string, string> headers = null)
        {
            return (await Request<T>(() =>
            {
                return _restService.PostRequest<T>(url, serializedData, cancellationToken, headers);
            })).Result;
        }

        protected async Task<T> PostDataAnonymous<T, D>(string url, D data, CancellationToken cancellationToken) where D : class
        {
            if (!_networking.IsInternetConnected)
            {
                throw new NoNetworkConnectionException(Strings.NoNetworkMessage);
            }

            var serializedData = data == null ? null : _jsonService.SerializeObject(data);

            return await PostDataAnonymous<T>(url, serializedData, cancellationToken);
        }

        /// <summary>
        /// Checks connectivity first, then unwraps Result from an authorized DELETE.
        /// </summary>
        protected async Task<T> DeleteData<T>(string url, CancellationToken cancellationToken, Dictionary<string, string> headers = null)
        {
            if (!_networking.IsInternetConnected)
            {
                throw new NoNetworkConnectionException(Strings.NoNetworkMessage);
            }

            return (await Request<T>(() =>
            {
                return _restService.DeleteRequestWithAuthorization<T>(url, cancellationToken, headers);
            })).Result;
        }
    }
}
