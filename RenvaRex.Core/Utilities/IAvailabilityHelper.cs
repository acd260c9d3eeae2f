/*
 * Reports whether Unicode emojis can be shown.
 */
namespace RenvaRex.Core.Utilities
{
	public interface IAvailabilityHelper
	{
		bool CanShowUnicodeEmojis();
	}
}
