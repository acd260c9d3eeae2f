/*
 * Its only member is Initialize, with no arguments and no result.
 */
namespace RenvaRex.Core.Utilities.Announcements;

public interface ILocalizationAuthorizationSessionListener
{
	void Initialize();
}
