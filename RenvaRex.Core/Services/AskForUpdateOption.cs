/*
 * Gives a yes or no answer to an update prompt.
 */
namespace RenvaRex.Core.Services
{
	public enum AskForUpdateOption
	{
		Yes,
		No
	}
}
