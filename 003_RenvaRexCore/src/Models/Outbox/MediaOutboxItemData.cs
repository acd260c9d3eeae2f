namespace RenvaRex.Core.Models.Outbox
{
    using RenvaRex.Core.Models.Imaging;

    /// <summary>
    /// What an outbox item uploads: the media as the user picked it.
    /// </summary>
    public class MediaOutboxItemData
    {
        public Media SourceMedia { get; set; }
    }
}
