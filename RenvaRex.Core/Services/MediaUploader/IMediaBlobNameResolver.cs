/*
 * Maps a BlobContainers value to a container name string.
 */
namespace RenvaRex.Core.Services.MediaUploader;

public interface IMediaBlobNameResolver
{
    string ResolveBlobContainer(BlobContainers addPostType);
}
