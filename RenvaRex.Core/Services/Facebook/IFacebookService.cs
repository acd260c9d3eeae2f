/*
 * Facebook login contract: current access token, cached-token check, login requesting read
 * permissions, and logout.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.Facebook {
    public interface IFacebookService {
        IFacebookAccessToken AccessToken { get; }

        Task<bool> HasCachedTokenAsync();
        Task<IFacebookLoginResult> LogInWithReadPermissionsAsync(IList<string> permissions);
        void Logout();
    }
}
