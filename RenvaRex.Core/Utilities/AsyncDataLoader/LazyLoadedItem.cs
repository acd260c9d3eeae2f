/*
 * Item whose data comes from a shared LazyItemLoader on its first LoadAsync; a per-item semaphore
 * serialises calls, so concurrent callers of one item reuse the first valid result.
 */
namespace RenvaRex.Core.Utilities.AsyncDataLoader;

public class LazyLoadedItem<TParameter, TData> : LazyItem<TData>, ILazyItem<TData>
{
    public TParameter Parameter { get; private set; }
    private readonly LazyItemLoader<TParameter, TData> _loader;
    private readonly string _cacheKey;
    private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

    public LazyLoadedItem(LazyItemLoader<TParameter, TData> loader, TParameter parameter, string cacheKey = null)
    {
        _loader = loader;
        // Without an explicit key, the parameter's hash code is used, so parameters with equal
        // hashes share a cache entry.
        _cacheKey = cacheKey ?? parameter.GetHashCode().ToString();
        Parameter = parameter;
    }

    async Task<TData> ILazyItem<TData>.LoadAsync(CancellationToken token)
    {
        using var semaphoreLock = await _semaphore.AwaitDisposableAsync(token);
        if (LoadedData != null && _loader._configuration.Validator(LoadedData))
            return LoadedData;
        return LoadedData = await _loader.LoadAsync(Parameter, _cacheKey, token); 
    }
}
