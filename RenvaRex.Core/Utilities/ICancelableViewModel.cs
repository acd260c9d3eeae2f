/*
 * One method that cancels whatever actions are pending.
 */
namespace RenvaRex.Core.Utilities
{
	public interface ICancelableViewModel
	{
		void CancelPendingActions();
	}
}
