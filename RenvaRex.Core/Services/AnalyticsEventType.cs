/*
 * Gives the analytics event kinds: Impression or View.
 */
namespace RenvaRex.Core.Services
{
	public enum AnalyticsEventType
	{
		Impression,
		View
	}
}
