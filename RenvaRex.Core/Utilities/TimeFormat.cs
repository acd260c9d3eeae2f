/*
 * TwentyFourHour is 1 and AMPM 2, each with an hour-format display key.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Utilities
{
	public enum TimeFormat
	{
		[EnumDisplay(Display = "24_hour_format")]
		TwentyFourHour = 1,
		[EnumDisplay(Display = "12_hour_format")]
		AMPM
	}
}
