/*
 * Reads, saves by register type and deletes credentials asynchronously, and attempts a cross-brand
 * login that returns a bool.
 */
using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities.Auth;

public interface IPasswordManager
{
	Task<PasswordManagerCredentials> GetCredentials();

	Task SaveCredentials(RegisterType type, string userName, string password);

	Task DeleteCredentials(string userName);

	Task<bool> TryCrossBrandLogin();
}
