/*
 * Reads the account's verification state and registration date from IPreferences, and navigates to
 * VerifyAccountViewModel when HandleUnverifiedUser is called.
 */
using RenvaRex.Core.ViewModels;
using RenvaRex.Core.ViewModels.AccountVerification;
using MvvmCross.Navigation;

namespace RenvaRex.Core.Services
{
    public class UnverifiedUserService : IUnverifiedUserService
    {
        private const int DAYS_SHOW_INVALID_EMAIL = 1;

        private IMvxNavigationService _navigationService;
        private IPreferences _preferences;

        /// <summary>
        /// True once registration is at least one day old, e.g. registered two days ago gives true
        /// and six hours ago gives false; with no stored date, the fallback equals the threshold,
        /// so it gives true.
        /// </summary>
        public bool HasToShowSnackbarIfUnverified => (_preferences.RegistrationDate ?? DateTime.UtcNow.AddDays(-DAYS_SHOW_INVALID_EMAIL)) <= DateTime.UtcNow.AddDays(-DAYS_SHOW_INVALID_EMAIL);

        public UnverifiedUserService(IMvxNavigationService navigationService, IPreferences preferences)
        {
            _navigationService = navigationService;
            _preferences = preferences;
        }

        public bool IsUserVerified()
        {
            return _preferences.IsAccountVerified;
        }

        public async Task HandleUnverifiedUser()
        {
            await _navigationService.Navigate<VerifyAccountViewModel>();
        }
    }
}
