using RenvaRex.Core.Services;

namespace RenvaRex.Core.Utilities.Auth;

/// <summary>
/// Watches requests that need a signed-in user: one made while no access token is stored is
/// logged as an error (the server then refuses it), so such calls show up in the logs.
/// </summary>
public class AuthenticationMonitor : IAuthenticationMonitor
{
	private readonly IPreferences _preferences;
	private readonly ILog _log;

	public AuthenticationMonitor(IPreferences preferences, ILog log)
	{
		_preferences = preferences;
		_log = log;
	}

	public void EnsureAuthenticatedIfNeeded(bool requiresAuthentication)
	{
		if (requiresAuthentication && string.IsNullOrEmpty(_preferences.AccessToken))
			_log.Error("A request that needs a signed-in user was made without an access token");
	}
}
