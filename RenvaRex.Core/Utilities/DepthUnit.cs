/*
 * Depth units valued 1 to 3, each with a DepthUnit_ display key.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Utilities
{
	public enum DepthUnit
	{
		[EnumDisplay(Display = "DepthUnit_Meters")]
		Meters = 1,
		[EnumDisplay(Display = "DepthUnit_Feet")]
		Feet = 2,
		[EnumDisplay(Display = "DepthUnit_Fathom")]
		Fathom = 3,
	}
}
