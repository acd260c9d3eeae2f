// Stand-in for Google Play services Auth (no Android workload here): Android.Gms.Auth.Api.Credentials.CredentialsClass (com.google.android.gms.auth.api.credentials.Credentials), where the credentials client comes from.
using Android.Content;

namespace Android.Gms.Auth.Api.Credentials;

public sealed class CredentialsClass : Java.Lang.Object
{
    public static CredentialsClient GetClient(Context context) => new CredentialsClient();
}
