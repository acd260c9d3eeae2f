// Stand-in for Google Play services Auth (no Android workload here): Android.Gms.Auth.Api.Credentials.CredentialRequest, what kind of saved sign-in is asked for.

namespace Android.Gms.Auth.Api.Credentials;

public sealed partial class CredentialRequest : Java.Lang.Object
{
    CredentialRequest()
    {
    }
}
