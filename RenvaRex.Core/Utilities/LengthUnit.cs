/*
 * Four length units valued 1 to 4, each with a LengthUnit_ display key named after the member.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Utilities
{
	public enum LengthUnit
	{
		[EnumDisplay(Display = "LengthUnit_Feet")]
		Feet = 1,
		[EnumDisplay(Display = "LengthUnit_FeetInches")]
		FeetInches = 2,
		[EnumDisplay(Display = "LengthUnit_MetersCentimeter")]
		MetersCentimeter = 3,
		[EnumDisplay(Display = "LengthUnit_Inches")]
		Inches = 4,
	}
}
