/*
 * Resolves a handle string to a DeepLinkingEntity asynchronously, with a cancellation token.
 */
using RenvaRex.Core.Utilities.DeepLinking;

namespace RenvaRex.Core.Services;

public interface IDeepLinkingService
{
    Task<DeepLinkingEntity> GetEntityFromHandleAsync(string handle, CancellationToken cancellationToken);
}
