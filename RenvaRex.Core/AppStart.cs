using MvvmCross;
using MvvmCross.Navigation;
using RenvaRex.Core.Models.SignUp;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.DeepLinking;
using RenvaRex.Core.ViewModels.Entry;
using RenvaRex.Core.ViewModels.Home;

namespace RenvaRex.Core
{
    /// <summary>
    /// Opens the home screen when a signed-in session is stored, and the entry screen in login mode
    /// when nobody is signed in; a link the app was started with (the hint) then opens its screen over
    /// it, as the deep-linking navigator's rules say.
    /// </summary>
    public class AppStart : MvxAppStart
    {
        private readonly ITokenService _tokenService;

        public AppStart(IMvxApplication application, IMvxNavigationService navigationService, ITokenService tokenService)
            : base(application, navigationService)
        {
            _tokenService = tokenService;
        }

        protected override async Task NavigateToFirstViewModel(object hint = null)
        {
            await NavigateToFirstScreen();
            if (hint is string link)
                await Mvx.IoCProvider.Resolve<IDeepLinkingNavigator>().Navigate(link, true);
        }

        private Task NavigateToFirstScreen()
        {
            if (!string.IsNullOrEmpty(_tokenService.GetStoredToken()))
                return NavigationService.Navigate<HomeViewModel>();

            return NavigationService.Navigate<EntryViewModel, EntryViewModel.Parameters>(
                new EntryViewModel.Parameters
                {
                    FreStyle = FreStyle.Freshwater,
                    EntryMode = EntryViewModel.Mode.Login
                });
        }
    }
}
