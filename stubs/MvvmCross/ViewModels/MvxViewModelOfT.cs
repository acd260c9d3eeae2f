// Stand-in for MvvmCross (not served by NuGet here): the view model base that takes a navigation parameter.
namespace MvvmCross.ViewModels;

public abstract class MvxViewModel<TParameter> : MvxViewModel, IMvxViewModel<TParameter>
{
    public abstract void Prepare(TParameter parameter);
}
