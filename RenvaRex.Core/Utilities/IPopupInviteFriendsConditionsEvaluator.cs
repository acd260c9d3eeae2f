/*
 * Evaluates, as a bool, one condition about sessions without inviting.
 */
namespace RenvaRex.Core.Utilities
{
	public interface IPopupInviteFriendsConditionsEvaluator
	{
		bool IsAtLeastFourSessionsWithoutInvitingConditionMet();
	}
}
