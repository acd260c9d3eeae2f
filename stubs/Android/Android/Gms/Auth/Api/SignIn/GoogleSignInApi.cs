// Stand-in for Google Play services Auth (no Android workload here): the sign-in API behind Auth.GoogleSignInApi; Google sign-in is unavailable here, so every result is a failure.
using Android.Content;

namespace Android.Gms.Auth.Api.SignIn;

sealed class GoogleSignInApi : Java.Lang.Object, IGoogleSignInApi
{
    public GoogleSignInResult GetSignInResultFromIntent(Intent data) => new GoogleSignInResult(false);
}
