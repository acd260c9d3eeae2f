// Stand-in for MvvmCross (not served by NuGet here): a view model that hands a result back to its navigator.
namespace MvvmCross.ViewModels;

public interface IMvxViewModelResult<TResult> : IMvxViewModel
{
    TaskCompletionSource<object> CloseCompletionSource { get; set; }
}
