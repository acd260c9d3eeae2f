/*
 * Describes a disposable file that is read in numbered chunks through ReadChunk, with a settable
 * byte position and a total length.
 */
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Services.MediaUploader.Chunking;

public interface IChunkedFile : IDisposable
{
    long Position { get; set; }
    long Length { get; }
    int TotalChunks { get; }
    int CurrentChunkNumber { get; }

    string FileName { get; }

    Chunk ReadChunk();
}
