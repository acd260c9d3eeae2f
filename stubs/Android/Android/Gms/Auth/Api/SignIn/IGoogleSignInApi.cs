// Stand-in for Google Play services Auth (no Android workload here): Android.Gms.Auth.Api.SignIn.IGoogleSignInApi.
using Android.Content;

namespace Android.Gms.Auth.Api.SignIn;

public interface IGoogleSignInApi
{
    GoogleSignInResult GetSignInResultFromIntent(Intent data);
}
