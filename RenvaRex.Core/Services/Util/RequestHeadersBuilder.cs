/*
 * Sets the optional authorization, pagination and caller headers on a request, then adds the
 * installation id from preferences when X headers are wanted.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services.Util;

/// <summary>
/// Adds the bearer token, the pagination token, the caller's headers and the app's X headers.
/// </summary>
public class RequestHeadersBuilder : IRequestHeadersBuilder
{
    /// <summary>
    /// Header name under which the device installation id is sent.
    /// </summary>
    public const string InstallationIdHeader = "X-Installation-Id";

    private readonly IPreferences _preferences;

    public RequestHeadersBuilder(IPreferences preferences)
    {
        _preferences = preferences;
    }

    public void BuildHeaders(
        HttpRequestMessage request,
        string accessToken = null,
        string paginationToken = null,
        Dictionary<string, string> extraHeaders = null,
        bool addXHeaders = true)
    {
        if (!string.IsNullOrEmpty(accessToken))
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
        }

        if (!string.IsNullOrEmpty(paginationToken))
        {
            // TryAddWithoutValidation adds the value as given and skips header-format parsing.
            request.Headers.TryAddWithoutValidation(PaginationHeaderNames.Token, paginationToken);
        }

        if (extraHeaders != null)
        {
            foreach (var header in extraHeaders)
            {
                // Removing first makes a caller header replace any value of that name set above,
                // including Authorization and the pagination token.
                request.Headers.Remove(header.Key);
                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
        }

        // Skipped when preferences are missing or hold no installation id.
        if (addXHeaders && !string.IsNullOrEmpty(_preferences?.DeviceInstallationId))
        {
            request.Headers.TryAddWithoutValidation(InstallationIdHeader, _preferences.DeviceInstallationId);
        }
    }
}
