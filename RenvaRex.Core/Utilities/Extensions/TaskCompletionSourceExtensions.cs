namespace RenvaRex.Core.Utilities.Extensions;

public static class TaskCompletionSourceExtensions
{
    /// <summary>
    /// True while the source is set and its task has not completed yet.
    /// </summary>
    public static bool IsInProgress<T>(this TaskCompletionSource<T> completionSource)
    {
        return completionSource != null && !completionSource.Task.IsCompleted;
    }
}
