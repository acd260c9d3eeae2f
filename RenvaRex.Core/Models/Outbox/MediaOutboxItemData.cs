namespace RenvaRex.Core.Models.Outbox
{
    using RenvaRex.Core.Models.Imaging;
    using RenvaRex.Core.Services.MediaUploader;

    /// <summary>
    /// What an outbox item uploads: the media as the user picked it, and where it goes (the blob
    /// container and the entity it belongs to).
    /// </summary>
    public class MediaOutboxItemData
    {
        public Media SourceMedia { get; set; }

        public BlobContainers BlobContainer { get; set; }

        public string EntityId { get; set; }
    }
}
