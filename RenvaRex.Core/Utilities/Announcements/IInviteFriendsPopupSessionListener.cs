/*
 * Declares only Initialize, which takes nothing and returns nothing.
 */
namespace RenvaRex.Core.Utilities.Announcements;

public interface IInviteFriendsPopupSessionListener
{
	void Initialize();
}
