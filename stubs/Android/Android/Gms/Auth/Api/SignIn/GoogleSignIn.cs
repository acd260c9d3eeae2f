// Stand-in for Google Play services Auth (no Android workload here): Android.Gms.Auth.Api.SignIn.GoogleSignIn.
using Android.Content;

namespace Android.Gms.Auth.Api.SignIn;

public sealed class GoogleSignIn : Java.Lang.Object
{
    public static GoogleSignInClient GetClient(Context context, GoogleSignInOptions options) => new GoogleSignInClient();
}
