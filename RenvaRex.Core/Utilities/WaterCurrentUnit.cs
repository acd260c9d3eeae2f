/*
 * Current speed units valued 1 to 4 with WaterCurrentUnit_ display keys; the numbers differ from
 * SpeedUnit's, so a cast between the two enums gives a different unit.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Utilities
{
	public enum WaterCurrentUnit
	{
		[EnumDisplay(Display = "WaterCurrentUnit_KilometersPerHour")]
		KilometersPerHour = 1,
		[EnumDisplay(Display = "WaterCurrentUnit_MPH")]
		MPH = 2,
		[EnumDisplay(Display = "WaterCurrentUnit_Knots")]
		Knots = 3,
		[EnumDisplay(Display = "WaterCurrentUnit_MetersPerSecond")]
		MetersPerSecond = 4,
	}
}
