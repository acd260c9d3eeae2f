/*
 * Feed is 0 and Forecast 1, then Map jumps to 3 and More follows as 4.
 */
namespace RenvaRex.Core.Utilities
{
	public enum HomeTab
	{
		Feed,
		Forecast,
		Map = 3,
		More
	}
}
