// Stand-in for Google Play services Auth (no Android workload here): Android.Gms.Auth.Api.Credentials.CredentialRequestResponse, the result of a successful credential request (never made here).

namespace Android.Gms.Auth.Api.Credentials;

public sealed class CredentialRequestResponse : Java.Lang.Object
{
    CredentialRequestResponse()
    {
    }

    public Credential Credential { get; }
}
