/*
 * Gives the error handling choice: rethrow or display.
 */
namespace RenvaRex.Core.Services
{
	public enum ErrorHandlingType
	{
		Rethrow,
		Display
	}
}
