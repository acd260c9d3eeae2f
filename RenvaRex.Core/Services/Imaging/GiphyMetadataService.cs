using System.Collections.Concurrent;
using RenvaRex.Core.Services.Imaging.Giphy;
using RenvaRex.Core.Utilities.Imaging;

namespace RenvaRex.Core.Services.Imaging;

/// <summary>
/// Hands out one metadata holder per GIPHY id: a holder made from an id loads the media from
/// GIPHY on first use; a holder made from loaded media keeps it. Later requests for the same id
/// get the same holder.
/// </summary>
public class GiphyMetadataService : IGiphyMetadataService
{
    private readonly IGiphyService _giphyService;
    private readonly ConcurrentDictionary<string, GiphyMediaMetadata> _metadata = new();

    public GiphyMetadataService(IGiphyService giphyService)
    {
        _giphyService = giphyService;
    }

    public GiphyMediaMetadata GetMetadata(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return null;
        }

        return _metadata.GetOrAdd(id, key => new GiphyMediaMetadata(key, async () =>
        {
            var result = await _giphyService.GetGifByIdAsync(key, CancellationToken.None);
            return result?.Data;
        }));
    }

    public GiphyMediaMetadata GetMetadata(GiphyMedia giphyMedia)
    {
        if (giphyMedia?.Id == null)
        {
            return new GiphyMediaMetadata(giphyMedia);
        }

        return _metadata.AddOrUpdate(giphyMedia.Id, _ => new GiphyMediaMetadata(giphyMedia), (_, _) => new GiphyMediaMetadata(giphyMedia));
    }
}
