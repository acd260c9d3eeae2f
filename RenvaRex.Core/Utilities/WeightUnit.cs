/*
 * Weight units valued 1 to 3, each with a WeightUnit_ display key named after the member.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Utilities
{
	public enum WeightUnit
	{
		[EnumDisplay(Display = "WeightUnit_Pounds")]
		Pounds = 1,
		[EnumDisplay(Display = "WeightUnit_PoundsOunces")]
		PoundsOunces = 2,
		[EnumDisplay(Display = "WeightUnit_Kilograms")]
		Kilograms = 3,
	}
}
