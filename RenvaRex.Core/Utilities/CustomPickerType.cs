/*
 * Picker kinds for length, valued 1, and weight, valued 2.
 */
namespace RenvaRex.Core.Utilities
{
	public enum CustomPickerType
	{
		Length = 1,
		Weight = 2
	}
}
