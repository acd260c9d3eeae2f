/*
 * Fishing waters valued 1 to 5, from Freshwater through Saltwater.
 */
namespace RenvaRex.Core.Utilities
{
	public enum FishingStyle
	{
		Freshwater = 1,
		Rivers = 2,
		Inshore = 3,
		Offshore = 4,
		Saltwater = 5
	}
}
