/*
 * Degrees, minutes and seconds as coordinate fields, implicitly numbered 0 to 2.
 */
namespace RenvaRex.Core.Utilities
{
	public enum CoordinatesField
	{
		Degrees,
		Minutes,
		Seconds
	}
}
