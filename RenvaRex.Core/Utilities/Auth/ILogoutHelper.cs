/*
 * A single awaitable Logout with no arguments and no result.
 */
using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities.Auth;

public interface ILogoutHelper
{
	Task Logout();
}
