/*
 * Checks conditions, shows the invite-friends popup asynchronously, holds its invite command, and
 * records an invitation.
 */
using System.Threading.Tasks;
using MvvmCross.Commands;

namespace RenvaRex.Core.Utilities
{
	public interface IPopupInviteFriends
	{
		bool AreConditionsMet();

		IMvxAsyncCommand InviteFriendsCommand { get; set; }

		Task ShowAsync();

		void ProcessUserInvitedFriend();
	}
}
