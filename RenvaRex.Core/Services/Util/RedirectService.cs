using MvvmCross.Navigation;
using RenvaRex.Core.Models.SignUp;
using RenvaRex.Core.Utilities.Auth;
using RenvaRex.Core.ViewModels.Entry;

namespace RenvaRex.Core.Services.Util;

/// <summary>
/// Ends the session on this device and opens the entry screen in login mode. The work runs in
/// the background; a failure is logged.
/// </summary>
public class RedirectService : IRedirectService
{
    private readonly ILogoutHelper _logoutHelper;
    private readonly IMvxNavigationService _navigationService;
    private readonly ILog _log;

    public RedirectService(ILogoutHelper logoutHelper, IMvxNavigationService navigationService, ILog log)
    {
        _logoutHelper = logoutHelper;
        _navigationService = navigationService;
        _log = log;
    }

    public void RedirectToLogOut()
    {
        _ = RedirectToLogOutAsync();
    }

    private async Task RedirectToLogOutAsync()
    {
        try
        {
            await _logoutHelper.Logout();
            await _navigationService.Navigate<EntryViewModel, EntryViewModel.Parameters>(new EntryViewModel.Parameters
            {
                FreStyle = FreStyle.Freshwater,
                EntryMode = EntryViewModel.Mode.Login
            });
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
        }
    }
}
