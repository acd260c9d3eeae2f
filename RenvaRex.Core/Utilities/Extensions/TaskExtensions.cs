namespace RenvaRex.Core.Utilities.Extensions;

public static class TaskExtensions
{
    /// <summary>
    /// Lets a task run on without awaiting it. A failure is logged rather than lost; cancellation
    /// is not a failure.
    /// </summary>
    public static void FireAndForget(this Task task)
    {
        if (task == null)
            return;

        task.ContinueWith(t =>
        {
            if (t.Exception?.GetBaseException() is { } exception and not OperationCanceledException)
                RenvaRexLogger.Instance.Exception(exception);
        }, TaskContinuationOptions.OnlyOnFaulted);
    }

    /// <summary>
    /// Lets a task run on without awaiting it and hands a failure (not a cancellation) to the given handler.
    /// </summary>
    public static void FireAndForget(this Task task, Action<Exception> onException)
    {
        if (task == null)
            return;

        task.ContinueWith(t =>
        {
            if (t.Exception?.GetBaseException() is { } exception and not OperationCanceledException)
                onException?.Invoke(exception);
        }, TaskContinuationOptions.OnlyOnFaulted);
    }
}
