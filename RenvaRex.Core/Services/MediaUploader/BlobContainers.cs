namespace RenvaRex.Core.Services.MediaUploader;

/// <summary>
/// The storage containers media are uploaded to, one per kind of owner.
/// </summary>
public enum BlobContainers
{
    UserProfile = 1,
    UserCover = 2,
    Comment = 3,
    FishSpecies = 4,
    FAPage = 5,
    FAPageCover = 6,
    TackleGear = 7,
    Group = 8,
    Post = 9,
}
