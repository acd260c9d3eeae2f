// Stand-in for Google Play services Auth (no Android workload here): Android.Gms.Auth.Api.SignIn.GoogleSignInResult.

namespace Android.Gms.Auth.Api.SignIn;

public sealed class GoogleSignInResult : Java.Lang.Object
{
    internal GoogleSignInResult(bool isSuccess)
    {
        IsSuccess = isSuccess;
    }

    public bool IsSuccess { get; }
}
