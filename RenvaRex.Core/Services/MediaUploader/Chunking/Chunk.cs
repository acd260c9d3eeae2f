namespace RenvaRex.Core.Services.MediaUploader.Chunking;

/// <summary>
/// One piece of a chunked file read for upload.
/// </summary>
public class Chunk
{
}
