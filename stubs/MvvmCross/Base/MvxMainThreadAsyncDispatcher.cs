// Stand-in for MvvmCross (not served by NuGet here): the awaitable main-thread dispatcher base.
using MvvmCross.Logging;

namespace MvvmCross.Base;

/// <summary>
/// Hands the action to RequestMainThreadAction and completes when the action has finished,
/// so it also works when a host queues the action instead of running it inline.
/// </summary>
public abstract class MvxMainThreadAsyncDispatcher : MvxMainThreadDispatcher, IMvxMainThreadAsyncDispatcher
{
    public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
    {
        return ExecuteOnMainThreadAsync(() =>
        {
            action();
            return Task.CompletedTask;
        }, maskExceptions);
    }

    public Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true)
    {
        var completion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        RequestMainThreadAction(async () =>
        {
            try
            {
                await action().ConfigureAwait(false);
                completion.TrySetResult(true);
            }
            catch (Exception exception)
            {
                if (!maskExceptions)
                {
                    completion.TrySetException(exception);
                    return;
                }

                MvxLog.Instance.Error(exception, "Exception masked during main thread action");
                completion.TrySetResult(false);
            }
        }, maskExceptions);
        return completion.Task;
    }
}
