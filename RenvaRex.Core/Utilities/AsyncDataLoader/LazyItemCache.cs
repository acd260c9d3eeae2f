/*
 * Thread-safe key-value store used by the loader; a missing key reads as the default of TValue,
 * and removing an absent key does nothing.
 */
using System.Collections.Concurrent;

namespace RenvaRex.Core.Utilities.AsyncDataLoader;

public class LazyItemCache<TKey, TValue>
{
    private readonly ConcurrentDictionary<TKey, TValue> _store =
        new ConcurrentDictionary<TKey, TValue>();

    public TValue GetIfExists(TKey key) =>
        _store.GetValueOrDefault(key);
    
    public void Remove(TKey key) =>
        _store.Remove(key, out _);

    public void Set(TKey key, TValue data) =>
        _store[key] = data;
}
