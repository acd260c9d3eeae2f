/*
 * A single Initialize method with no arguments or return value.
 */
namespace RenvaRex.Core.Utilities.Announcements;

public interface IOnboardingSessionListener
{
	void Initialize();
}
