/*
 * Takes an ILazyItem, loads its data in the background when it is not already present, and passes
 * the result to an ApplyData callback on the main thread, with start and end callbacks around the
 * load. Each new assignment renews a cancellation source from the configured token, so a load that
 * is overtaken is cancelled and its results and callbacks are dropped. Main-thread work goes
 * through the MvvmCross dispatcher resolved from the IoC provider.
 */
using RenvaRex.Core.Utilities;
using MvvmCross;
using MvvmCross.Base;

namespace RenvaRex.Core.Utilities.AsyncDataLoader;

public interface ILazyItem<T>
{
    T LoadedData { get; }
    /// <summary>
    /// Default for plain items: returns the data already held without loading anything.
    /// </summary>
    public Task<T> LoadAsync(CancellationToken token) 
        => Task.FromResult(LoadedData);
}

public class LazyItemSetter<T>
{
    private class Configuration
    {
        public bool ClearBeforeStart { get; set; }
        public Action OnLoadingStarted { get; set; }
        public Action OnLoadingEnded { get; set; }
        public Action<T> ApplyData { get; set; }
        public CancellationToken CancellationToken { get; set; }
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

        public Builder SetCancellationToken(CancellationToken cancellationToken)
            => Set(() => _configuration.CancellationToken = cancellationToken);
        
        public Builder SetApplyData(Action<T> apply)
            => Set(() => _configuration.ApplyData = apply);
        
        public Builder SetOnLoadingStarted(Action started)
            => Set(() => _configuration.OnLoadingStarted = started);
        
        public Builder SetOnLoadingEnded(Action ended)
            => Set(() => _configuration.OnLoadingEnded = ended);

        public Builder ClearBeforeLoading()
            => Set(() => _configuration.ClearBeforeStart = true);
        
        public LazyItemSetter<T> Build()
            => new(_configuration);
    }

    private readonly Configuration _configuration;
    private ILazyItem<T> _item;
    public ILazyItem<T> Item
    {
        get => _item;
        set => SetItem(value);
    }
    private readonly RenewableCancellationTokenSource _cancellationTokenSource =
        new RenewableCancellationTokenSource();

    private LazyItemSetter(Configuration configuration)
        => _configuration = configuration;

    /// <summary>
    /// Resolved in the static initializer, so the IoC provider must be set up before this generic
    /// type is first used; each closed T gets its own field.
    /// </summary>
    private static IMvxMainThreadAsyncDispatcher Dispatcher =
        Mvx.IoCProvider!.Resolve<IMvxMainThreadAsyncDispatcher>();
    
    /// <summary>
    /// A null item or one with data already present is applied straight away, after cancelling a
    /// running load.
    /// </summary>
    private void SetItem(ILazyItem<T> item)
    {
        if (item == null || item.LoadedData != null)
        {
            _cancellationTokenSource.Renew(_configuration.CancellationToken);
            _item = item;
        }

        if (item == null)
        {
            _configuration.OnLoadingEnded?.Invoke();
            _configuration.ApplyData(default);
            return;
        }

        if (item.LoadedData != null)
        {
            _configuration.OnLoadingEnded?.Invoke();
            _configuration.ApplyData(item.LoadedData);
            return;
        }

        // Assigning an item equal to the one already set keeps its running load instead of
        // restarting it.
        bool isEqual = item?.Equals(_item) == true;
        _item = item;
        if (isEqual)
            return;
        
        _configuration.OnLoadingStarted?.Invoke();
        
        // The returned token belongs to this load only; a later assignment cancels it.
        var token = _cancellationTokenSource.Renew(_configuration.CancellationToken);
        // Fire-and-forget: cancellation is swallowed and other failures are logged, then
        // OnLoadingEnded is raised and the item can be assigned again.
        _ = Task.Run(async () =>
        {
            try
            {
                await LoadAndSetAsync(item, token);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                RenvaRexLogger.Instance.Exception(e);
                // Once cancelled, nothing more is reported for this load.
                if (token.IsCancellationRequested)
                    return;
                await RunOnMainThread(token, () =>
                {
                    // Clearing the current item only when it is still this one lets the same item
                    // be assigned again to retry, and leaves a newer item untouched.
                    if (item.Equals(_item))
                        _item = null;
                    _configuration.OnLoadingEnded?.Invoke();
                });
            }
        });
    }

    private async Task LoadAndSetAsync(ILazyItem<T> item, CancellationToken token)
    {
        // With ClearBeforeLoading, ApplyData receives default before the load begins, so the
        // previous value is not shown while loading.
        if (_configuration.ClearBeforeStart)
        {
            await RunOnMainThread(token, () => _configuration.ApplyData?.Invoke(default));
        }

        var data = await item.LoadAsync(token);
        
        // A load that finishes after being overtaken is dropped rather than overwriting newer
        // data.
        if(token.IsCancellationRequested)
            return;

        await RunOnMainThread(token, () =>
        {
            _configuration.ApplyData?.Invoke(data);
            _configuration.OnLoadingEnded?.Invoke();
        });
    }

    private async Task RunOnMainThread(CancellationToken token, Action action)
    {
        // On the main thread the action runs directly with no token check; from other threads it
        // is queued and skipped if the token was cancelled in the meantime.
        if (Dispatcher.IsOnMainThread)
        {
            action();
        }
        else
        {
            await Dispatcher.ExecuteOnMainThreadAsync(() =>
            {
                if (token.IsCancellationRequested)
                    return;
                action();
            });
        }
    }
}
