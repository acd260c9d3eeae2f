/*
 * Turns a method, URL and optional string body into an HttpRequestMessage, then passes it to the
 * injected headers builder; CreateDelay gives the wait between retries.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using RenvaRex.Core.Configuration;

namespace RenvaRex.Core.Services.Util;

/// <summary>
/// Builds requests with their headers; each URL goes through <see cref="ApiUrls.Resolve"/> so that
/// a configured API address receives every request.
/// </summary>
public class RequestFactory : IRequestFactory
{
    private readonly IRequestHeadersBuilder _headersBuilder;

    public RequestFactory(IRequestHeadersBuilder headersBuilder)
    {
        _headersBuilder = headersBuilder;
    }

    public HttpRequestMessage Create(
        HttpMethod method,
        string url,
        string content,
        string contentType,
        string accessToken = null,
        string paginationToken = null,
        Dictionary<string, string> headers = null,
        bool addXHeaders = true,
        bool allowNullHttpContentReturn = false)
    {
        var resolvedUrl = ApiUrls.Resolve(url);
        // An address that TryCreateWebUri rejects as absolute is kept as a relative Uri.
        var requestUri = ApiUrls.TryCreateWebUri(resolvedUrl, out var absolute) ? absolute : new Uri(resolvedUrl, UriKind.Relative);
        var request = new HttpRequestMessage(method, requestUri);

        if (content != null)
        {
            request.Content = new StringContent(content, Encoding.UTF8);
            // An empty contentType sets the header to null, which removes the text/plain type that
            // StringContent sets by default.
            request.Content.Headers.ContentType = string.IsNullOrEmpty(contentType) ? null : new MediaTypeHeaderValue(contentType);
        }
        else if (!allowNullHttpContentReturn && method != HttpMethod.Get && method != HttpMethod.Delete)
        {
            request.Content = new StringContent(string.Empty, Encoding.UTF8);
        }

        // Headers come last and go only on request.Headers.
        _headersBuilder.BuildHeaders(request, accessToken, paginationToken, headers, addXHeaders);

        return request;
    }

    public TimeSpan CreateDelay(int retries)
    {
        // The backoff is linear: retry 1 waits 200 ms and retry 3 waits 600 ms; a count of 0 or
        // less is raised to 1, so it waits 200 ms.
        return TimeSpan.FromMilliseconds(200 * Math.Max(1, retries));
    }
}
