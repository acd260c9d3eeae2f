// Stand-in for Google Play services Auth (no Android workload here): Android.Gms.Auth.Api.Auth, the entry to the sign-in API.
using Android.Gms.Auth.Api.SignIn;

namespace Android.Gms.Auth.Api;

public sealed class Auth : Java.Lang.Object
{
    public static IGoogleSignInApi GoogleSignInApi { get; } = new GoogleSignInApi();
}
