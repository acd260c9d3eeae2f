// Stand-in for Mono.Android (no Android workload here): Android.Content.ContentValues, a row's column values.
namespace Android.Content;

public sealed class ContentValues : Java.Lang.Object
{
    readonly Dictionary<string, object> _values = new();

    public int Size() => _values.Count;

    public bool ContainsKey(string key) => _values.ContainsKey(key);

    public void Put(string key, string value) => _values[key] = value;

    public void Put(string key, int value) => _values[key] = value;

    public void Put(string key, long value) => _values[key] = value;

    public void Put(string key, bool value) => _values[key] = value;

    public void Put(string key, double value) => _values[key] = value;

    public void Clear() => _values.Clear();
}
