namespace RenvaRex.Core.Services.MediaUploader;

/// <summary>
/// Names the uploader service's blob container of each container kind, as it appears in the
/// upload route.
/// </summary>
public class MediaBlobNameHelper : IMediaBlobNameResolver
{
    public string ResolveBlobContainer(BlobContainers addPostType) => addPostType switch
    {
        BlobContainers.UserProfile => "userprofiles",
        BlobContainers.UserCover => "usercovers",
        BlobContainers.Comment => "comments",
        BlobContainers.FishSpecies => "fishspecies",
        BlobContainers.FAPage => "pages",
        BlobContainers.FAPageCover => "pagecovers",
        BlobContainers.TackleGear => "tacklegear",
        BlobContainers.Group => "groups",
        BlobContainers.Post => "posts",
        _ => throw new ArgumentOutOfRangeException(nameof(addPostType), addPostType, null)
    };
}
