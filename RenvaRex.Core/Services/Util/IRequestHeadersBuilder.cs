/*
 * Adds headers to an outgoing HttpRequestMessage in place, from an optional access token, a
 * pagination token and extra headers, and adds the X headers unless addXHeaders is false.
 */
using System.Net.Http;

namespace RenvaRex.Core.Services.Util;

public interface IRequestHeadersBuilder
{
    void BuildHeaders(
        HttpRequestMessage request,
        string accessToken = null,
        string paginationToken = null,
        Dictionary<string, string> extraHeaders = null,
        bool addXHeaders = true);
}
