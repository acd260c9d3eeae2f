// Stand-in for MvvmCross (not served by NuGet here): a view model that takes a parameter and hands back a result.
namespace MvvmCross.ViewModels;

public interface IMvxViewModel<TParameter, TResult> : IMvxViewModel<TParameter>, IMvxViewModelResult<TResult>
{
}
