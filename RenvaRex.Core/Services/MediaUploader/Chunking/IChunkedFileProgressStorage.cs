/*
 * Stores and returns a count of read bytes for each file name, along with its total.
 */
namespace RenvaRex.Core.Services.MediaUploader.Chunking;

public interface IChunkedFileProgressStorage
{
    long GetReadBytes(string fileName);

    void SetReadBytes(string fileName, long readBytes, long totalBytes);
}
