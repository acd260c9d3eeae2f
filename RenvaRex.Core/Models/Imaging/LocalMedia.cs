namespace RenvaRex.Core.Models.Imaging
{
    using RenvaRex.Core.Utilities.Imaging;

    /// <summary>
    /// A media file on the device, not yet uploaded.
    /// </summary>
    public class LocalMedia
    {
        /// <summary>
        /// Content URI or file path.
        /// </summary>
        public string IdOrPath { get; set; }

        public string MimeType { get; set; }

        public MediaSize Size { get; set; }

        /// <summary>
        /// Wraps this local photo in a Media item of the same size.
        /// </summary>
        public Media ToMediaItem() => new Media
        {
            Type = RenvaRex.Core.Enums.MediaTypes.Photo,
            LocalImageItem = this,
            Size = Size,
        };
    }
}
