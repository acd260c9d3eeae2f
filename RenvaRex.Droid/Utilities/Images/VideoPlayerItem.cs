/*
 * Wraps an ExoPlayer media source with its id, duration, start offset and maximum resolution as a
 * native video item. Equality and hashing use only Id. Disposal releases the source and marks the
 * item, so callers can test IsDisposed or ContainsVideo before they reuse it.
 */
using System;
using Com.Google.Android.Exoplayer2.Source;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Utilities.Imaging;

namespace RenvaRex.Droid.Utilities.Images
{
    public class VideoPlayerItem : INativeVideo, IDisposable
    {
        public string Id { get; }
        public IMediaSource Video { get; private set; }
        public MediaDuration Duration { get; set; }
        public TimeSpan StartTimeOffset { get; set; }
        public MediaSize MaxResolution { get; set; }
        public MediaTracking Tracking { get; set; }

        public bool ContainsVideo => Video != null;

        public bool IsDisposed { get; private set; }

        public VideoPlayerItem(string id, IMediaSource video, TimeSpan startOffset, MediaDuration duration,
            MediaSize maxSize)
        {
            Id = id;
            Video = video;
            Duration = duration;
            StartTimeOffset = startOffset;
            MaxResolution = maxSize;
        }

        /// <summary>
        /// Two items with the same Id are equal even when their media sources differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Id == (obj as VideoPlayerItem)?.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// Setting the flag before releasing the source means IsDisposed is true even if that
        /// release throws. Clearing Video makes ContainsVideo false, and a second call finds no
        /// source to release.
        /// </summary>
        public void Dispose()
        {
            IsDisposed = true;
            Video?.Dispose();

            Video = null;
        }
    }
}
