using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Models.Announcements
{
    /// <summary>
    /// An announcement shown to every user. ResponseId is stamped from the response headers.
    /// </summary>
    public class GlobalAnnouncement
    {
        public string Id { get; set; }

        public string ResponseId { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }

        /// <summary>
        /// Text of the main button; the main action opens MainActionLink when there is one.
        /// </summary>
        public string MainActionText { get; set; }

        public string MainActionLink { get; set; }

        public UrlType? MainActionLinkType { get; set; }
    }
}
