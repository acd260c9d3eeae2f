// Stand-in for Google Play services Auth (no Android workload here): Android.Gms.Auth.Api.Credentials.CredentialRequest.Builder.

namespace Android.Gms.Auth.Api.Credentials;

public sealed partial class CredentialRequest
{
    public sealed class Builder : Java.Lang.Object
    {
        public Builder SetPasswordLoginSupported(bool supported) => this;

        public CredentialRequest Build() => new CredentialRequest();
    }
}
