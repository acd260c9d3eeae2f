/*
 * One method, Create, that returns an AsyncLock.
 */
namespace RenvaRex.Core.Utilities
{
	public interface IAsyncLockFactory
	{
		AsyncLock Create();
	}
}
