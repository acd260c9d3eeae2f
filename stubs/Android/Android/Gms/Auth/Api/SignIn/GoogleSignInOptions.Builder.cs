// Stand-in for Google Play services Auth (no Android workload here): Android.Gms.Auth.Api.SignIn.GoogleSignInOptions.Builder.

namespace Android.Gms.Auth.Api.SignIn;

public sealed partial class GoogleSignInOptions
{
    public sealed class Builder : Java.Lang.Object
    {
        public Builder(GoogleSignInOptions options)
        {
        }

        public Builder RequestIdToken(string serverClientId) => this;

        public Builder RequestEmail() => this;

        public GoogleSignInOptions Build() => new GoogleSignInOptions();
    }
}
