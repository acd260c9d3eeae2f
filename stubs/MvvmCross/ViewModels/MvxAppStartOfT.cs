// Stand-in for MvvmCross (not served by NuGet here): the app start that opens one view model.
using MvvmCross.Exceptions;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels;

public class MvxAppStart<TViewModel> : MvxAppStart where TViewModel : IMvxViewModel
{
    public MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService)
        : base(application, navigationService)
    {
    }

    protected override async Task NavigateToFirstViewModel(object hint = null)
    {
        try
        {
            await NavigationService.Navigate<TViewModel>().ConfigureAwait(false);
        }
        catch (Exception exception)
        {
            throw new MvxException(exception, "Problem navigating to ViewModel {0}", typeof(TViewModel).Name);
        }
    }
}
