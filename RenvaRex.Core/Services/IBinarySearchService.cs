/*
 * Declares an async call that yields an image stream, taking an optional byte cap, a progress
 * callback and an int-to-stream compressor.
 */
namespace RenvaRex.Core.Services;

public interface IBinarySearchService
{
    Task<Stream> SearchBestImage(long? maxBytesSize, CancellationToken cancellationToken,
        Action<float> progressCallback,
        Func<int, Task<Stream>> compress);
}
