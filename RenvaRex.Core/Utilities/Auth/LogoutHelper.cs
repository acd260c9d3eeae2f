using System;
using System.Threading.Tasks;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Facebook;
using RenvaRex.Core.Utilities.Messages;

namespace RenvaRex.Core.Utilities.Auth;

/// <summary>
/// Signs the user out on this device: the Facebook session ends, the tokens and the user's
/// profile are removed from preferences, the stored data is cleared, and a LogoutMessage tells
/// the screens and caches that keep user data.
/// </summary>
public class LogoutHelper : ILogoutHelper
{
	private readonly IPreferences _preferences;
	private readonly IStorage _storage;
	private readonly IFacebookService _facebookService;
	private readonly IFAMvxMessenger _messenger;
	private readonly ILog _log;

	public LogoutHelper(IPreferences preferences, IStorage storage, IFacebookService facebookService, IFAMvxMessenger messenger, ILog log)
	{
		_preferences = preferences;
		_storage = storage;
		_facebookService = facebookService;
		_messenger = messenger;
		_log = log;
	}

	public async Task Logout()
	{
		try
		{
			_facebookService.Logout();
		}
		catch (Exception ex)
		{
			// A Facebook failure must not keep the user signed in.
			_log.Exception(ex);
		}

		_preferences.AccessToken = null;
		_preferences.RefreshToken = null;
		_preferences.AccessTokenExpirationUtcDate = null;
		_preferences.UserId = null;
		_preferences.UserName = null;
		_preferences.Email = null;
		_preferences.FirstName = null;
		_preferences.LastName = null;
		_preferences.ProfileMedia = null;
		_preferences.IsAccountVerified = false;
		_preferences.RegistrationDate = null;
		_preferences.FAPages = null;

		await _storage.ClearEverythingAsync();

		_messenger.Publish(new LogoutMessage(this));
	}
}
