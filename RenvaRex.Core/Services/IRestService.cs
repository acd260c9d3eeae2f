/*
 * Declares the HTTP layer. Each verb has a plain form and a WithAuthorization form. Request bodies
 * arrive as already-serialized strings, and answers are typed as JResponse<T>. Request<T> exposes
 * every choice at once, and TokenRequest is the one call that returns the raw HttpResponseMessage.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Sends JSON requests whose answers come in the JResponse envelope. A failure comes back as a
    /// Failed or Canceled response rather than as an exception.
    /// </summary>
    public interface IRestService
    {
        /// <summary>
        /// Exposed so callers that serialize content strings can use this service's IJsonService.
        /// </summary>
        IJsonService JsonService { get; }

        IRestServiceLoggingRules LoggingRules { get; }

        /// <summary>
        /// headers is optional and defaults to null.
        /// </summary>
        Task<JResponse<T>> PostRequest<T>(string url, string content, CancellationToken cancellationToken, Dictionary<string, string> headers = null);

        Task<JResponse<T>> PostRequestWithAuthorization<T>(string url, string content, CancellationToken cancellationToken, Dictionary<string, string> headers = null);

        Task<JResponse<T>> PutRequest<T>(string url, string content, CancellationToken cancellationToken, Dictionary<string, string> headers = null);

        Task<JResponse<T>> PutRequestWithAuthorization<T>(string url, string content, CancellationToken cancellationToken, Dictionary<string, string> headers = null);

        /// <summary>
        /// This overload takes an extra token string between the url and the cancellation token;
        /// the overload below takes none.
        /// </summary>
        Task<JResponse<T>> GetRequestWithAuthorization<T>(string url, string token, CancellationToken cancellationToken, Dictionary<string, string> headers = null);

        Task<JResponse<T>> GetRequestWithAuthorization<T>(string url, CancellationToken cancellationToken, Dictionary<string, string> headers = null);

        Task<JResponse<T>> GetRequestAnonymous<T>(string url, CancellationToken cancellationToken, Dictionary<string, string> headers = null);

        /// <summary>
        /// Delete has one form without a body and one that sends content.
        /// </summary>
        Task<JResponse<T>> DeleteRequestWithAuthorization<T>(string url, CancellationToken cancellationToken, Dictionary<string, string> headers = null);

        Task<JResponse<T>> DeleteRequestWithAuthorization<T>(string url, string content, CancellationToken cancellationToken, Dictionary<string, string> headers = null);

        /// <summary>
        /// Sends a grant type with a username and password, and leaves reading the
        /// HttpResponseMessage to the caller, outside the JResponse envelope.
        /// </summary>
        Task<HttpResponseMessage> TokenRequest(string grantType, string username, string password, CancellationToken cancellationToken);

        /// <summary>
        /// Here the HTTP method, paginationToken and shouldAuthenticate are all given by the
        /// caller.
        /// </summary>
        Task<JResponse<T>> Request<T>(string url, HttpMethod method, string content, string paginationToken, bool shouldAuthenticate,
            CancellationToken cancellationToken, Dictionary<string, string> headers = null);
    }
}
