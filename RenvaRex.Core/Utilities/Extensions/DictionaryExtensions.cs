namespace RenvaRex.Core.Utilities.Extensions;

public static class DictionaryExtensions
{
    /// <summary>
    /// The value under the key, or the default when the key is missing.
    /// </summary>
    public static TValue GetIfExists<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
    {
        return dictionary.TryGetValue(key, out var value) ? value : default;
    }

    /// <summary>
    /// Copies every entry of the other dictionary into this one; an entry under a key already here
    /// replaces the old value.
    /// </summary>
    public static void Merge<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IDictionary<TKey, TValue> other)
    {
        foreach (var pair in other)
            dictionary[pair.Key] = pair.Value;
    }
}
