namespace RenvaRex.Core.Models.Outbox
{
    /// <summary>
    /// One media waiting in the upload outbox. The serial number identifies the submission it came
    /// from.
    /// </summary>
    public class MediaOutboxItem
    {
        public int? SerialNumber { get; set; }

        public MediaOutboxItemData Data { get; set; }

        /// <summary>
        /// Failed upload attempts so far.
        /// </summary>
        public int RetryCount { get; set; }

        public string Status { get; set; }

        public string RetryStatus { get; set; }
    }
}
