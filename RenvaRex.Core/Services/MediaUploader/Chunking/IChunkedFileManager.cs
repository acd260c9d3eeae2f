/*
 * Opens a chunked file for a media item with CreateOrResume, then takes that same IChunkedFile
 * back in ChunkCompleted and Delete.
 */
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Services.MediaUploader.Chunking;

public interface IChunkedFileManager
{
    IChunkedFile CreateOrResume(Media media, string fileName, MediaTypes mediaType, CancellationToken cancellationToken);

    void Delete(IChunkedFile chunkedFile);

    void ChunkCompleted(Chunk chunk, IChunkedFile chunkedFile);
}
