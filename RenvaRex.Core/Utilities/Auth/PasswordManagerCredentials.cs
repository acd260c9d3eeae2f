namespace RenvaRex.Core.Utilities.Auth;

/// <summary>
/// Credentials read back from the device's password manager.
/// </summary>
public class PasswordManagerCredentials
{
	public RegisterType Type { get; set; }

	public string UserName { get; set; }

	public string Password { get; set; }
}
