// Stand-in for MvvmCross (not served by NuGet here): a view model that takes a navigation parameter.
namespace MvvmCross.ViewModels;

public interface IMvxViewModel<in TParameter> : IMvxViewModel
{
    void Prepare(TParameter parameter);
}
