// Stand-in for Google Play services Auth (no Android workload here): Android.Gms.Auth.Api.Credentials.CredentialsClient. Google Play services are not on this machine: every request, save and delete fails at once with an ApiException (ApiNotConnected).
using Android.Gms.Common.Apis;
using Task = Android.Gms.Tasks.Task;

namespace Android.Gms.Auth.Api.Credentials;

public class CredentialsClient : Java.Lang.Object
{
    internal CredentialsClient()
    {
    }

    static Task Unavailable() => Task.FromException(new ApiException(CommonStatusCodes.ApiNotConnected, "Google Play services are not available here."));

    public Task Request(CredentialRequest request) => Unavailable();

    public Task Save(Credential credential) => Unavailable();

    public Task Delete(Credential credential) => Unavailable();
}
