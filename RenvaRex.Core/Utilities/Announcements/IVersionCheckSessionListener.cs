/*
 * Declares just Initialize, taking no arguments and returning nothing.
 */
namespace RenvaRex.Core.Utilities.Announcements;

public interface IVersionCheckSessionListener
{
	void Initialize();
}
