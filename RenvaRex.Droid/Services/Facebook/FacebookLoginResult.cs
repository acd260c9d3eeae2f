/*
 * Wraps the platform login result as a value that copies the recently granted and recently denied
 * permission lists when it is built.
 */
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core;
using RenvaRex.Core.Services.Facebook;

namespace RenvaRex.Droid.Services.Facebook
{
    using global::Xamarin.Facebook.Login;

    public struct FacebookLoginResult : IFacebookLoginResult
    {
        public IList<string> RecentlyDeniedPermissions { get; }
        public IList<string> RecentlyGrantedPermissions { get; }

        public FacebookLoginResult(LoginResult result)
        {
            // ToList copies each sequence into a new list. A default instance of this struct has
            // both lists null.
            RecentlyGrantedPermissions = result.RecentlyGrantedPermissions.ToList();
            RecentlyDeniedPermissions = result.RecentlyDeniedPermissions.ToList();
        }
    }
}
