/*
 * Six pressure units valued 1 to 6; each EnumDisplay key is AirPressureUnit_ plus the member name,
 * but as a literal, so renaming a member leaves its key unchanged.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Utilities
{
	public enum AirPressureUnit
	{
		[EnumDisplay(Display = "AirPressureUnit_Pascal")]
		Pascal = 1,
		[EnumDisplay(Display = "AirPressureUnit_Bar")]
		Bar = 2,
		[EnumDisplay(Display = "AirPressureUnit_InchOfHG")]
		InchOfHG = 3,
		[EnumDisplay(Display = "AirPressureUnit_Millbar")]
		Millbar = 4,
		[EnumDisplay(Display = "AirPressureUnit_Hectopascal")]
		Hectopascal =5,
		[EnumDisplay(Display = "AirPressureUnit_MillimeterOfMercury")]
		MillimeterOfMercury= 6
	}
}
