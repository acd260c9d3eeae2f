/*
 * Token contract: checking and reading the stored token, requesting one by grant type and
 * credentials, refreshing, and awaiting any refresh already underway.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services
{
    public interface ITokenService
    {
        bool IsStoredTokenValid();

        string GetStoredToken();

        Task<HttpResponseMessage> TokenRequest(string grantType, string username, string password, CancellationToken cancellationToken);

        Task<string> RefreshTokenRequest(string accessToken, CancellationToken cancellationToken);

        Task WaitInProgressTokenRefreshIfAny();
    }
}
