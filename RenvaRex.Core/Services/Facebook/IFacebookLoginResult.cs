/*
 * Reports which permissions a login attempt newly denied and newly granted.
 */
using System.Collections.Generic;

namespace RenvaRex.Core.Services.Facebook {
    public interface IFacebookLoginResult {
        IList<string> RecentlyDeniedPermissions { get; }
        IList<string> RecentlyGrantedPermissions { get; }
    }
}
