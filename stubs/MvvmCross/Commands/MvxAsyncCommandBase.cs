// Stand-in for MvvmCross (not served by NuGet here): the awaitable command base.
namespace MvvmCross.Commands;

/// <summary>
/// While a run is in progress IsRunning is true and, unless concurrent executions are allowed,
/// CanExecute is false. CanExecuteChanged is raised when a run starts and when it ends.
/// Execute starts a run without waiting for it; ExecuteAsync can be awaited and rethrows failures.
/// </summary>
public abstract class MvxAsyncCommandBase : MvxCommandBase
{
    private readonly bool _allowConcurrentExecutions;
    private int _concurrentExecutions;

    protected MvxAsyncCommandBase(bool allowConcurrentExecutions)
    {
        _allowConcurrentExecutions = allowConcurrentExecutions;
    }

    public bool IsRunning => _concurrentExecutions > 0;

    public bool CanExecute(object parameter)
    {
        if (!_allowConcurrentExecutions && IsRunning)
        {
            return false;
        }

        return CanExecuteImpl(parameter);
    }

    public bool CanExecute() => CanExecute(null);

    public void Execute(object parameter)
    {
        _ = ExecuteAsync(parameter, true);
    }

    public void Execute() => Execute(null);

    protected abstract bool CanExecuteImpl(object parameter);

    protected abstract Task ExecuteAsyncImpl(object parameter);

    protected async Task ExecuteAsync(object parameter, bool hideCanceledException)
    {
        if (!CanExecute(parameter))
        {
            return;
        }

        Interlocked.Increment(ref _concurrentExecutions);
        RaiseCanExecuteChanged();
        try
        {
            await ExecuteAsyncImpl(parameter).ConfigureAwait(false);
        }
        catch (OperationCanceledException) when (hideCanceledException)
        {
        }
        finally
        {
            Interlocked.Decrement(ref _concurrentExecutions);
            RaiseCanExecuteChanged();
        }
    }
}
