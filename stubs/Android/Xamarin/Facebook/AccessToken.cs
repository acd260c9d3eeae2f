// Stand-in for the Facebook Android SDK (no Android workload here): Xamarin.Facebook.AccessToken; Facebook sign-in is unavailable here, so there is never a current token.

namespace Xamarin.Facebook;

public sealed class AccessToken : Java.Lang.Object
{
    AccessToken()
    {
    }

    public static AccessToken CurrentAccessToken => null;

    public bool IsExpired { get; }

    public string Token { get; }

    public ICollection<string> Permissions { get; } = new List<string>();

    public ICollection<string> DeclinedPermissions { get; } = new List<string>();
}
