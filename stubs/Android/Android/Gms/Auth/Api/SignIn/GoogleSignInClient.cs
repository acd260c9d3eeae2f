// Stand-in for Google Play services Auth (no Android workload here): Android.Gms.Auth.Api.SignIn.GoogleSignInClient; its intent opens nothing.
using Android.Content;

namespace Android.Gms.Auth.Api.SignIn;

public class GoogleSignInClient : Java.Lang.Object
{
    internal GoogleSignInClient()
    {
    }

    public Intent SignInIntent => new Intent();
}
