using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.Base
{
    /// <summary>
    /// JSON client for absolute web API URLs. The body is read as T; a failed status throws
    /// ApiServiceException with the server's error code, and an unreachable server throws
    /// NoNetworkConnectionException. ignoreNoAuth true sends the stored access token; false sends
    /// the request anonymously.
    /// </summary>
    public interface IRestApiService
    {
        Task<RestApiResponse<T>> Get<T>(string url, Dictionary<string, string> headers = null, bool ignoreNoAuth = true, CancellationToken cancellationToken = default);

        /// <summary>
        /// Requests one page: the page size, the mode and the token travel in the headers named by
        /// PaginationHeaderNames, and the next token comes back in the answer's headers.
        /// paginationTokenRequired sends the token header even for the first page.
        /// </summary>
        Task<RestApiResponse<T>> GetPaginated<T>(string url, int numberOfItems, int paginationMode = 0, string paginationToken = null, Dictionary<string, string> headers = null,
            bool ignoreNoAuth = true, CancellationToken cancellationToken = default, bool paginationTokenRequired = false);

        Task<RestApiResponse<T>> Post<T>(string url, Dictionary<string, string> headers = null, bool ignoreNoAuth = true, CancellationToken cancellationToken = default);

        /// <summary>
        /// data is sent as JSON; null sends no body.
        /// </summary>
        Task<RestApiResponse<T>> Post<T, D>(string url, D data = default, Dictionary<string, string> headers = null, bool ignoreNoAuth = true, CancellationToken cancellationToken = default);

        Task<RestApiResponse<T>> Put<T>(string url, Dictionary<string, string> headers = null, bool ignoreNoAuth = true, CancellationToken cancellationToken = default);

        Task<RestApiResponse<T>> Put<T, D>(string url, D data = default, Dictionary<string, string> headers = null, bool ignoreNoAuth = true, CancellationToken cancellationToken = default);

        Task<RestApiResponse<T>> Delete<T>(string url, Dictionary<string, string> headers = null, bool ignoreNoAuth = true, CancellationToken cancellationToken = default);
    }
}
