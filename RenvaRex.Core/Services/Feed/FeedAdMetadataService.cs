/*
 * Fetches the metadata of one feed ad from the feed API and returns the deserialized model, with
 * the headers discarded.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Services.Base;

namespace RenvaRex.Core.Services.Feed;

/// <summary>
/// Reads a feed ad's metadata from the feed API (api/feed/ads/{id}/metadata).
/// </summary>
public class FeedAdMetadataService : BaseRestApiService, IFeedAdMetadataService
{
    public FeedAdMetadataService(INetworking networking, IRestApiService restApiService, IJsonService jsonService)
        : base(networking, restApiService, jsonService)
    {
    }

    public async Task<AdMetadata> GetAdMetadata(string adId, CancellationToken cancellationToken)
    {
        // Reads the settable Constants.Endpoints.Feed on every call, so a base address assigned at
        // start-up or by a test takes effect here.
        var url = $"{Constants.Endpoints.Feed}api/feed/ads/{adId}/metadata";
        var (metadata, _) = await _restApiService.Get<AdMetadata>(url, null, true, cancellationToken);

        return metadata;
    }
}
