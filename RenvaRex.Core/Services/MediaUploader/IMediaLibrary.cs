/*
 * Gives access to device media: it consumes shared medias, reads the main album or the album list,
 * writes a Media to savePath for upload, and clears its cache. Both album calls take flags for
 * whether images or videos can be added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Utilities.Imaging;

namespace RenvaRex.Core.Services.MediaUploader;

public interface IMediaLibrary
{
    Task<List<Media>> ConsumeSharedMedias(CancellationToken cancellationToken);

    /// <summary>
    /// The defaults differ: GetMainAlbum sets both flags to false, while GetAlbumsAsync sets both
    /// to true.
    /// </summary>
    Task<Album> GetMainAlbum(CancellationToken cancellationToken, bool canAddImages = false, bool canAddVideos = false);

    Task<List<Album>> GetAlbumsAsync(CancellationToken cancellationToken, bool canAddImages = true, bool canAddVideos = true);

    Task<Stream> SaveMediaForUploadAsync(Media media, MediaTypes readAs, string savePath, CancellationToken cancellationToken, Action<float> progressCallback = null);

    /// <summary>
    /// This overload adds maxWidth and maxBytesSize limits; both overloads return a Stream and
    /// report progress as a float through an optional callback.
    /// </summary>
    Task<Stream> SaveMediaForUploadAsync(Media media, MediaTypes readAs, string savePath, int maxWidth, long maxBytesSize, CancellationToken cancellationToken, Action<float> progressCallback = null);

    Task ClearCacheAsync();
}
