// Stand-in for Firebase Remote Config (no Android workload here): Firebase.RemoteConfig.FirebaseRemoteConfigInfo, the state of the config.

namespace Firebase.RemoteConfig;

public sealed class FirebaseRemoteConfigInfo : Java.Lang.Object
{
    public FirebaseRemoteConfigSettings ConfigSettings { get; } = new FirebaseRemoteConfigSettings();
}
