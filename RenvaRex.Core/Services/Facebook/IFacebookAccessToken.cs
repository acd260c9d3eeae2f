/*
 * Describes a Facebook access token: expiry flag, token text, declined permissions and an
 * asynchronous permission check.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.Facebook {
    public interface IFacebookAccessToken {
        bool IsExpired { get; }
        string Token { get; }
        IList<string> DeclinedPermissions { get; }

        Task<bool> IsValidAsync(IList<string> permissions);
    }
}
