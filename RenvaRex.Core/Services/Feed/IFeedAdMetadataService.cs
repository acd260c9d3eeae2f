/*
 * Declares one asynchronous lookup that returns AdMetadata for an ad id.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Feed;

namespace RenvaRex.Core.Services.Feed;

public interface IFeedAdMetadataService
{
    Task<AdMetadata> GetAdMetadata(string adId, CancellationToken cancellationToken);
}
