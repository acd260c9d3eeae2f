using System.Threading.Tasks;
using RenvaRex.Core.Models.Accounts;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaUploader;

namespace RenvaRex.Core.Utilities;

/// <summary>
/// Stores the tokens of a login or token answer, and the signed-in user's profile when the answer
/// carries one. An answer with empty tokens (as written on a failed renewal) clears the tokens.
/// Once signed in, the media outbox (if set) is started so pending uploads go on.
/// </summary>
public class LoginResponsePreferencesHelper : ILoginResponsePreferencesHelper
{
	private readonly IPreferences _preferences;
	private IMediaOutbox _mediaOutbox;

	public LoginResponsePreferencesHelper(IPreferences preferences)
	{
		_preferences = preferences;
	}

	public void SetMediaOutbox(IMediaOutbox mediaOutbox)
	{
		_mediaOutbox = mediaOutbox;
	}

	public async Task SaveLoginResponseToPreferences(LoginResponse loginResponse)
	{
		if (loginResponse == null)
			return;

		_preferences.AccessToken = loginResponse.AccessToken;
		_preferences.RefreshToken = loginResponse.RefreshToken;
		_preferences.AccessTokenExpirationUtcDate = loginResponse.AccessTokenExpirationUtcDate;

		if (loginResponse.UserInfo != null)
			await SaveAccountProfileToPreferences(loginResponse.UserInfo);

		if (!string.IsNullOrEmpty(loginResponse.AccessToken) && _mediaOutbox != null && !_mediaOutbox.IsInitialized)
			await _mediaOutbox.Initialize();
	}

	public Task SaveAccountProfileToPreferences(AccountProfile accountProfile)
	{
		if (accountProfile == null)
			return Task.CompletedTask;

		_preferences.UserId = accountProfile.Id;
		_preferences.UserName = accountProfile.UserName;
		_preferences.Email = accountProfile.Email;
		_preferences.FirstName = accountProfile.FirstName;
		_preferences.LastName = accountProfile.LastName;
		_preferences.ProfileMedia = accountProfile.ProfileMedia;
		_preferences.IsAccountVerified = accountProfile.IsAccountVerified;
		_preferences.RegistrationDate = accountProfile.RegistrationDate;
		_preferences.CanUploadVideo = accountProfile.CanUploadVideo;
		return Task.CompletedTask;
	}
}
