/*
 * Wraps Giphy media that is either supplied up front or loaded by a delegate on the first GetMedia
 * call. After that load the delegate is dropped and the cached result is returned. The metadata
 * service is resolved once for the whole type and builds instances by id.
 */
using MvvmCross;
using RenvaRex.Core.Services.Imaging;
using RenvaRex.Core.Services.Imaging.Giphy;

namespace RenvaRex.Core.Utilities.Imaging;

public class GiphyMediaMetadata
{
    private static readonly IGiphyMetadataService _giphyService;
    private Func<Task<GiphyMedia>> _mediaLoader;
    private GiphyMedia _media;

    public string Id { get; }

    static GiphyMediaMetadata()
    {
        _giphyService = Mvx.IoCProvider.Resolve<IGiphyMetadataService>();
    }

    public GiphyMediaMetadata(GiphyMedia media)
    {
        _media = media;
        Id = media?.Id;
    }

    public GiphyMediaMetadata(string id, Func<Task<GiphyMedia>> mediaLoader)
    {
        Id = id;
        _mediaLoader = mediaLoader;
    }

    public async Task<GiphyMedia> GetMedia()
    {
        await EnsureProduced();
        return _media;
    }

    private async Task EnsureProduced()
    {
        if (_mediaLoader == null)
            return;

        _media = await _mediaLoader();
        _mediaLoader = null;
    }

    public static GiphyMediaMetadata ProduceMetadataById(string id)
        => _giphyService.GetMetadata(id);
}
