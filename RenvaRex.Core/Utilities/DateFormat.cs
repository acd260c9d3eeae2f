/*
 * Two date orders, MMDDYY valued 1 and DDMMYY valued 2.
 */
namespace RenvaRex.Core.Utilities
{
	public enum DateFormat
	{
		MMDDYY = 1,
		DDMMYY = 2,
	}
}
