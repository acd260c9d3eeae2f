// Stand-in for MvvmCross (not served by NuGet here): the view model base that hands a result back to its navigator.
namespace MvvmCross.ViewModels;

public abstract class MvxViewModelResult<TResult> : MvxViewModel, IMvxViewModelResult<TResult>
{
    public TaskCompletionSource<object> CloseCompletionSource { get; set; }

    /// <summary>
    /// A view that finishes before a result was set cancels the navigator's wait.
    /// </summary>
    public override void ViewDestroy(bool viewFinishing = true)
    {
        if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted)
        {
            CloseCompletionSource.TrySetCanceled();
        }

        base.ViewDestroy(viewFinishing);
    }
}
