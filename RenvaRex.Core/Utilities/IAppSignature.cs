/*
 * A single method that returns the app signature as a string.
 */
namespace RenvaRex.Core.Utilities
{
	public interface IAppSignature
	{
		string GetAppSignature();
	}
}
