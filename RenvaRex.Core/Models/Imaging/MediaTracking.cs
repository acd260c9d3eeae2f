namespace RenvaRex.Core.Models.Imaging
{
    using RenvaRex.Core.Enums;

    /// <summary>
    /// Which entity a shown media belongs to, for impression and playback tracking.
    /// </summary>
    public class MediaTracking
    {
        public string EntityId { get; set; }

        public EntityType EntityType { get; set; }

        public string ResponseId { get; set; }
    }
}
