// Stand-in for Mono.Android (no Android workload here): the shared preferences of a name, kept in a JSON file under the app's data folder (Android.App.Application.DataDirectory), so they survive a restart of the program.
using System.Text.Json;

namespace Android.Content;

sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
{
    static readonly Dictionary<string, SharedPreferences> _byName = new();

    readonly string _file;
    readonly Dictionary<string, JsonElement> _values;

    SharedPreferences(string file)
    {
        _file = file;
        _values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new();
    }

    /// <summary>One instance per name, as in Android.</summary>
    internal static SharedPreferences Get(string name)
    {
        var file = Path.Combine(Android.App.Application.DataDirectory, "shared_prefs", name + ".json");
        lock (_byName)
        {
            if (!_byName.TryGetValue(file, out var prefs))
                _byName[file] = prefs = new SharedPreferences(file);
            return prefs;
        }
    }

    /// <summary>The process ends: what was read into memory is dropped; the files stay.</summary>
    internal static void DropAll()
    {
        lock (_byName)
            _byName.Clear();
    }

    public bool Contains(string key)
    {
        lock (_values)
            return _values.ContainsKey(key);
    }

    public string GetString(string key, string defValue) => TryGet(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defValue;

    public bool GetBoolean(string key, bool defValue) => TryGet(key, out var v) && v.ValueKind is JsonValueKind.True or JsonValueKind.False ? v.GetBoolean() : defValue;

    /// <summary>
    /// A stored value of another kind gives defValue here, where Android throws ClassCastException;
    /// numbers are stored without their type, so a value put as an int can also be read back with
    /// GetLong or GetFloat.
    /// </summary>
    public int GetInt(string key, int defValue) => TryGet(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out var i) ? i : defValue;

    public long GetLong(string key, long defValue) => TryGet(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt64(out var l) ? l : defValue;

    public float GetFloat(string key, float defValue) => TryGet(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetSingle(out var f) ? f : defValue;

    public ISharedPreferencesEditor Edit() => new Editor(this);

    bool TryGet(string key, out JsonElement value)
    {
        lock (_values)
            return _values.TryGetValue(key, out value);
    }

    void Write(Dictionary<string, object> changes, bool clear)
    {
        lock (_values)
        {
            if (clear)
                _values.Clear();
            foreach (var change in changes)
                if (change.Value == null)
                    _values.Remove(change.Key);
                else
                    _values[change.Key] = JsonSerializer.SerializeToElement(change.Value);
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            File.WriteAllText(_file, JsonSerializer.Serialize(_values));
        }
    }

    sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
    {
        readonly SharedPreferences _owner;
        readonly Dictionary<string, object> _changes = new();
        bool _clear;

        public Editor(SharedPreferences owner)
        {
            _owner = owner;
        }

        ISharedPreferencesEditor Put(string key, object value)
        {
            _changes[key] = value;
            return this;
        }

        public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);

        public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);

        public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);

        public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);

        public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);

        public ISharedPreferencesEditor Remove(string key) => Put(key, null);

        public ISharedPreferencesEditor Clear()
        {
            _clear = true;
            return this;
        }

        /// <summary>
        /// Writes the whole map to disk before it returns and always reports true; a failed write
        /// throws here, where Android's Commit returns false.
        /// </summary>
        public bool Commit()
        {
            _owner.Write(_changes, _clear);
            _changes.Clear();
            _clear = false;
            return true;
        }

        /// <summary>
        /// Writes at once, where Android updates memory at once and writes to disk in the
        /// background.
        /// </summary>
        public void Apply() => Commit();
    }
}
