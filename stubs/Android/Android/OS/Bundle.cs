// Stand-in for Mono.Android (no Android workload here): Android.OS.Bundle, a key/value map.
using System.Globalization;

namespace Android.OS;

public sealed class Bundle : Java.Lang.Object, IParcelable
{
    readonly Dictionary<string, object> _values = new();

    public Bundle()
    {
    }

    public Bundle(Bundle b)
    {
        if (b != null)
            PutAll(b);
    }

    /// <summary>
    /// This gives a copy, so later puts don't show in it; Android's key set is a live view.
    /// </summary>
    public ICollection<string> KeySet() => _values.Keys.ToList();

    public void PutAll(Bundle bundle)
    {
        foreach (var pair in bundle._values)
            _values[pair.Key] = pair.Value;
    }

    internal void PutValue(string key, object value) => _values[key] = value;

    internal object GetValue(string key) => key != null && _values.TryGetValue(key, out var value) ? value : null;

    /// <summary>The value as a Java object (strings, numbers and booleans boxed as in Java).</summary>
    public Java.Lang.Object Get(string key) => GetValue(key) switch
    {
        null => null,
        Java.Lang.Object o => o,
        string s => s,
        bool b => b,
        int i => i,
        long l => l,
        float f => f,
        double d => d,
        var other => Convert.ToString(other, CultureInfo.InvariantCulture),
    };

    public void PutString(string key, string value) => PutValue(key, value);

    public void PutDouble(string key, double value) => PutValue(key, value);

    public string GetString(string key) => GetValue(key) as string;

    public bool GetBoolean(string key) => GetBoolean(key, false);

    public bool GetBoolean(string key, bool defaultValue) => GetValue(key) is bool value ? value : defaultValue;

    public int GetInt(string key, int defaultValue) => GetValue(key) is int value ? value : defaultValue;
}
