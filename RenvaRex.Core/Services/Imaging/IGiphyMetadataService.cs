/*
 * Returns GiphyMediaMetadata synchronously, either from a bare id string or from a GiphyMedia
 * object.
 */
using RenvaRex.Core.Services.Imaging.Giphy;
using RenvaRex.Core.Utilities.Imaging;

namespace RenvaRex.Core.Services.Imaging;

public interface IGiphyMetadataService
{
    GiphyMediaMetadata GetMetadata(string id);

    GiphyMediaMetadata GetMetadata(GiphyMedia giphyMedia);
}
