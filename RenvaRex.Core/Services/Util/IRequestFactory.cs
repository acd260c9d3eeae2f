using System;
using System.Net.Http;

namespace RenvaRex.Core.Services.Util;

/// <summary>
/// Builds HTTP requests for the REST clients and the delays between their retries.
/// </summary>
public interface IRequestFactory
{
    /// <summary>
    /// A null content gives a request without a body for GET and DELETE, or when
    /// allowNullHttpContentReturn is set; other methods then get an empty body. addXHeaders adds
    /// the app's own identification headers.
    /// </summary>
    HttpRequestMessage Create(
        HttpMethod method,
        string url,
        string content,
        string contentType,
        string accessToken = null,
        string paginationToken = null,
        Dictionary<string, string> headers = null,
        bool addXHeaders = true,
        bool allowNullHttpContentReturn = false);

    /// <summary>
    /// Wait before retry number retries (1 for the first retry).
    /// </summary>
    TimeSpan CreateDelay(int retries);
}
