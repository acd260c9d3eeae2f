/*
 * Outcome states: Success 0, Failed 1 and Canceled 2.
 */
namespace RenvaRex.Core.Utilities
{
	public enum ResponseStatus
	{
		Success,
		Failed,
		Canceled
	}
}
