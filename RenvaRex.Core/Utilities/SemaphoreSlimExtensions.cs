using System;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Utilities
{
    public static class SemaphoreSlimExtensions
    {
        /// <summary>
        /// Waits for the semaphore and returns a handle whose disposal releases it, so the
        /// semaphore can guard a using block. A cancelled wait throws and releases nothing.
        /// </summary>
        public static async Task<IDisposable> AwaitDisposableAsync(this SemaphoreSlim semaphore, CancellationToken cancellationToken = default)
        {
            await semaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
            return new DisposableAction(() => semaphore.Release());
        }
    }
}
