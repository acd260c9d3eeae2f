/*
 * One void method that receives a flag saying whether authentication is required.
 */
namespace RenvaRex.Core.Utilities.Auth;

public interface IAuthenticationMonitor
{
	void EnsureAuthenticatedIfNeeded(bool requiresAuthentication);
}
