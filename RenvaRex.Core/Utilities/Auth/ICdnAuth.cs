using RenvaRex.Core.Models.Accounts;

namespace RenvaRex.Core.Utilities.Auth
{
    /// <summary>
    /// Holds the CDN access token and tells when it is due for a refresh.
    /// </summary>
    public interface ICdnAuth
    {
        string Token { get; }

        void UpdateFrom(AccessResponse accessResponse);

        bool ShouldRefreshToken();
    }
}
