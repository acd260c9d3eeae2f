/*
 * Distance units valued 1 to 3, each with a DistanceUnit_ display key that matches its member
 * name.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Utilities
{
	public enum DistanceUnit
	{
		[EnumDisplay(Display = "DistanceUnit_Miles")]
		Miles = 1,
		[EnumDisplay(Display = "DistanceUnit_Kilometers")]
		Kilometers = 2,
		[EnumDisplay(Display = "DistanceUnit_NauticalMiles")]
		NauticalMiles = 3,
	}
}
