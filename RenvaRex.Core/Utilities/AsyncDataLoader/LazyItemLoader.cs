/*
 * Loads data for a parameter through a configured async delegate, caches valid results under a
 * string key and caps concurrent loads with a semaphore. Builder fills one Configuration, and
 * Build passes that same object to the loader. Builder calls made after Build therefore still
 * change the loader's settings, though not the semaphore size fixed at construction.
 */
namespace RenvaRex.Core.Utilities.AsyncDataLoader;

public class LazyItemLoader<TParameter, TData>
{
    internal class Configuration
    {
        public bool IsCachingEnabled { get; set; } = true;
        /// <summary>
        /// By default any non-null result is accepted; the validator decides both cache hits and
        /// whether fresh data is stored.
        /// </summary>
        public Func<TData, bool> Validator { get; set; } = data => data != null;
        public Func<TParameter, CancellationToken, Task<TData>> DataLoader { get; set; }
        /// <summary>
        /// Sets both the initial and the maximum semaphore count; zero or less makes the
        /// SemaphoreSlim constructor throw.
        /// </summary>
        public int MaxConcurrency { get; set; } = 1;
    }
    
    public class Builder
    {
        private readonly Configuration _configuration = new();

        public Builder()
        {
        }

        private Builder Set(Action action)
        {
            action.Invoke();
            return this;
        }

        public Builder DisableCaching()
            => Set(() => _configuration.IsCachingEnabled = false);
        
        public Builder SetValidator(Func<TData, bool> validator)
            => Set(() => _configuration.Validator = validator);

        public Builder SetLoader(Func<TParameter, CancellationToken, Task<TData>> loader)
            => Set(() => _configuration.DataLoader = loader);

        public Builder SetMaxConcurrentLoads(int limit)
            => Set(() => _configuration.MaxConcurrency = limit);
        
        public LazyItemLoader<TParameter, TData> Build()
            => new(_configuration);
    }
    
    internal readonly Configuration _configuration;
    /// <summary>
    /// Owned by this loader, so equal keys in different loaders do not collide.
    /// </summary>
    private readonly LazyItemCache<string, TData> _cache = new LazyItemCache<string, TData>();
    private readonly SemaphoreSlim _semaphore;

    private LazyItemLoader(Configuration configuration)
    {
        _configuration = configuration;
        _semaphore = new SemaphoreSlim(
            _configuration.MaxConcurrency, _configuration.MaxConcurrency);
    }

    public async Task<TData> LoadAsync(TParameter item, string cacheKey, CancellationToken cancellationToken)
    {
        if (_configuration.IsCachingEnabled)
        {
            var result = _cache.GetIfExists(cacheKey);
            if (_configuration.Validator(result))
                return result;
        
            using (await _semaphore.AwaitDisposableAsync(cancellationToken))
            {
                // Checked again under the semaphore, so a caller that waited behind a load of the
                // same key reuses the result that load stored.
                var innerResult = _cache.GetIfExists(cacheKey);
                if (_configuration.Validator(innerResult))
                    return innerResult;
                var data = await _configuration.DataLoader(item, cancellationToken);
                if (_configuration.Validator(data))
                {
                    _cache.Set(cacheKey, data);
                    return data;
                }
                // Invalid data is neither cached nor returned, so the next call loads again.
                return default(TData);
            }
        }
        else
        {
            // With caching off, the semaphore and the validator are both skipped.
            return await _configuration.DataLoader(item, cancellationToken);
        }
    }
}
