// Stand-in for Mono.Android (no Android workload here): Android.Content.ISharedPreferencesEditor.
using Android.Runtime;

namespace Android.Content;

public interface ISharedPreferencesEditor : IJavaObject
{
    ISharedPreferencesEditor PutString(string key, string value);

    ISharedPreferencesEditor PutBoolean(string key, bool value);

    ISharedPreferencesEditor PutInt(string key, int value);

    ISharedPreferencesEditor PutLong(string key, long value);

    ISharedPreferencesEditor PutFloat(string key, float value);

    ISharedPreferencesEditor Remove(string key);

    ISharedPreferencesEditor Clear();

    bool Commit();

    void Apply();
}
