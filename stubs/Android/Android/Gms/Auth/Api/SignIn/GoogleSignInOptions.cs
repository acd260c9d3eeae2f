// Stand-in for Google Play services Auth (no Android workload here): Android.Gms.Auth.Api.SignIn.GoogleSignInOptions.

namespace Android.Gms.Auth.Api.SignIn;

public sealed partial class GoogleSignInOptions : Java.Lang.Object
{
    public static GoogleSignInOptions DefaultSignIn { get; } = new GoogleSignInOptions();

    GoogleSignInOptions()
    {
    }
}
