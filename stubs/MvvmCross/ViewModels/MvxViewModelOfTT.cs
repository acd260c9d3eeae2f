// Stand-in for MvvmCross (not served by NuGet here): the view model base that takes a parameter and hands back a result.
namespace MvvmCross.ViewModels;

public abstract class MvxViewModel<TParameter, TResult> : MvxViewModelResult<TResult>, IMvxViewModel<TParameter, TResult>
{
    public abstract void Prepare(TParameter parameter);
}
