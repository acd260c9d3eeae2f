// Stand-in for Firebase Remote Config (no Android workload here): Firebase.RemoteConfig.FirebaseRemoteConfigSettings, at the Firebase default of a 12-hour minimum fetch interval.

namespace Firebase.RemoteConfig;

public sealed class FirebaseRemoteConfigSettings : Java.Lang.Object
{
    public long MinimumFetchIntervalInSeconds { get; } = 12 * 60 * 60;
}
