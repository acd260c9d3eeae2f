namespace RenvaRex.Core.Models.Imaging
{
    using System;
    using Newtonsoft.Json;
    using RenvaRex.Core.Models.Common;
    using RenvaRex.Core.Utilities.Imaging;

    /// <summary>
    /// A photo, video or GIF. Published media have a MediaUri; media picked on the device carry
    /// LocalImageItem (and LocalVideoItem for videos) until uploaded. MediaUri may also name a
    /// bundled image.
    /// </summary>
    public class Media : RenvaRex.Core.Lists.Items.Common.IListItem
    {
        private GiphyMediaMetadata _giphyMediaMetadata;

        public string Id { get; set; }

        public RenvaRex.Core.Enums.MediaTypes Type { get; set; }

        public string MediaUri { get; set; }

        public string MediaStreamingUri { get; set; }

        /// <summary>
        /// Image shown while the media loads.
        /// </summary>
        public string Placeholder { get; set; }

        public MediaSize Size { get; set; }

        public MediaColor DominantColor { get; set; }

        /// <summary>
        /// Length of the whole video file.
        /// </summary>
        public MediaDuration VideoFullDuration { get; set; }

        /// <summary>
        /// Length of the part of the video that is kept after trimming.
        /// </summary>
        public MediaDuration VideoDuration { get; set; }

        /// <summary>
        /// Where the kept part starts within the video file.
        /// </summary>
        public TimeSpan VideoStartTimeOffset { get; set; }

        /// <summary>
        /// Seconds, for media picked on the device; null when unknown.
        /// </summary>
        public double? Duration { get; set; }

        /// <summary>
        /// The angler who added the media to an entity's gallery; null for the entity's own media.
        /// </summary>
        public FAEntity Credit { get; set; }

        public LocalMedia LocalImageItem { get; set; }

        public LocalMedia LocalVideoItem { get; set; }

        /// <summary>
        /// Impression tracking data of the entity showing this media; set on the device only.
        /// </summary>
        [JsonIgnore]
        public MediaTracking Tracking { get; set; }

        [JsonIgnore]
        public bool IsVideo => Type == RenvaRex.Core.Enums.MediaTypes.Video;

        /// <summary>
        /// True when there is an image to show, remote or local.
        /// </summary>
        [JsonIgnore]
        public bool HasImage => !string.IsNullOrEmpty(MediaUri) || LocalImageItem != null;

        /// <summary>
        /// True for media picked on the device that has no remote address yet.
        /// </summary>
        [JsonIgnore]
        public bool IsUnpublished => string.IsNullOrEmpty(MediaUri) && (LocalImageItem != null || LocalVideoItem != null);

        /// <summary>
        /// GIF metadata, produced from Id on first read for GIF media (which queues its loading);
        /// null for other media.
        /// </summary>
        [JsonIgnore]
        public GiphyMediaMetadata GiphyMediaMetadata
        {
            get
            {
                if (_giphyMediaMetadata == null && Type == RenvaRex.Core.Enums.MediaTypes.Giphy && !string.IsNullOrEmpty(Id))
                    _giphyMediaMetadata = GiphyMediaMetadata.ProduceMetadataById(Id);
                return _giphyMediaMetadata;
            }
            set => _giphyMediaMetadata = value;
        }
    }
}
