// Stand-in for Firebase Installations (no Android workload here): Firebase.Installations.InstallationTokenResult.

namespace Firebase.Installations;

public sealed class InstallationTokenResult : Java.Lang.Object
{
    internal InstallationTokenResult()
    {
    }

    public string Token { get; }
}
