// Stand-in for Mono.Android (no Android workload here): Android.Content.ISharedPreferences.
using Android.Runtime;

namespace Android.Content;

public interface ISharedPreferences : IJavaObject
{
    bool Contains(string key);

    string GetString(string key, string defValue);

    bool GetBoolean(string key, bool defValue);

    int GetInt(string key, int defValue);

    long GetLong(string key, long defValue);

    float GetFloat(string key, float defValue);

    ISharedPreferencesEditor Edit();
}
