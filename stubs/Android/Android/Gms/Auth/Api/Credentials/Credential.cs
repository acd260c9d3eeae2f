// Stand-in for Google Play services Auth (no Android workload here): Android.Gms.Auth.Api.Credentials.Credential, a saved sign-in (id and password).

namespace Android.Gms.Auth.Api.Credentials;

public sealed partial class Credential : Java.Lang.Object
{
    /// <summary>The intent extra that a credential picker's result carries the chosen credential in.</summary>
    public const string ExtraKey = "com.google.android.gms.credentials.Credential";

    Credential(string id, string password)
    {
        Id = id;
        Password = password;
    }

    public string Id { get; }

    public string Password { get; }
}
