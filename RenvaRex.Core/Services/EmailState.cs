/*
 * Gives the email input states: good, bad but fixed, or bad and not fixed.
 */
namespace RenvaRex.Core.Services
{
	public enum EmailState
	{
		GoodInput,
		BadInputFixed,
		BadInputNotFixed
	}
}
