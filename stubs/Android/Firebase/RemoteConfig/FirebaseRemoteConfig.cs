// Stand-in for Firebase Remote Config (no Android workload here): Firebase.RemoteConfig.FirebaseRemoteConfig. There is no Firebase project: a fetch brings nothing and activation activates nothing, so the getters answer the in-app defaults (or the Firebase empty values).
using System.Globalization;

namespace Firebase.RemoteConfig;

public sealed class FirebaseRemoteConfig : Java.Lang.Object
{
    readonly Dictionary<string, Java.Lang.Object> _defaults = new();

    public static FirebaseRemoteConfig Instance { get; } = new FirebaseRemoteConfig();

    FirebaseRemoteConfig()
    {
    }

    public FirebaseRemoteConfigInfo Info { get; } = new FirebaseRemoteConfigInfo();

    public Android.Gms.Tasks.Task Activate() => new Android.Gms.Tasks.Task(new Java.Lang.Boolean(false));

    public System.Threading.Tasks.Task FetchAsync() => System.Threading.Tasks.Task.CompletedTask;

    public System.Threading.Tasks.Task FetchAsync(long minimumFetchIntervalInSeconds) => System.Threading.Tasks.Task.CompletedTask;

    public Android.Gms.Tasks.Task SetDefaultsAsync(IDictionary<string, Java.Lang.Object> defaults)
    {
        lock (_defaults)
        {
            _defaults.Clear();
            foreach (var pair in defaults)
                _defaults[pair.Key] = pair.Value;
        }
        return new Android.Gms.Tasks.Task(null);
    }

    public string GetString(string key)
    {
        lock (_defaults)
            return _defaults.TryGetValue(key, out var value) ? value?.ToString() ?? "" : "";
    }

    public bool GetBoolean(string key) => string.Equals(GetString(key), "true", StringComparison.OrdinalIgnoreCase);

    public long GetLong(string key) => long.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : 0;

    public double GetDouble(string key) => double.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;
}
