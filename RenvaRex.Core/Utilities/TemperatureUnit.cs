/*
 * Fahrenheit is 1 and Celsius 2, and no display keys are attached.
 */
using RenvaRex.Core.Attributes;

namespace RenvaRex.Core.Utilities
{
	public enum TemperatureUnit
	{
		Fahrenheit = 1,
		Celsius = 2
	}
}
