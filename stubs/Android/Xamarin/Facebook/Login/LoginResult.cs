// Stand-in for the Facebook Android SDK (no Android workload here): Xamarin.Facebook.Login.LoginResult; sign-in is unavailable here, so none is ever made.

namespace Xamarin.Facebook.Login;

public sealed class LoginResult : Java.Lang.Object
{
    LoginResult()
    {
    }

    public ICollection<string> RecentlyGrantedPermissions { get; } = new List<string>();

    public ICollection<string> RecentlyDeniedPermissions { get; } = new List<string>();
}
