/*
 * Five speed units valued 1 to 5, each tagged with an EnumDisplay key made of SpeedUnit_ plus the
 * member's name.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Utilities
{
	public enum SpeedUnit
	{
		[EnumDisplay(Display = "SpeedUnit_MetersPerSecond")]
		MetersPerSecond = 1,
		[EnumDisplay(Display = "SpeedUnit_MilesPerHour")]
		MilesPerHour = 2,
		[EnumDisplay(Display = "SpeedUnit_KilometersPerHour")]
		KilometersPerHour = 3,
		[EnumDisplay(Display = "SpeedUnit_Knots")]
		Knots = 4,
		[EnumDisplay(Display = "SpeedUnit_FeetPerSecond")]
		FeetPerSecond = 5,
	}
}
