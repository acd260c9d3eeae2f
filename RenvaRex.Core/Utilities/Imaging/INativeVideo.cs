/*
 * Describes a disposable native video: id, settable start offset and duration, max resolution,
 * tracking data, and whether it holds video.
 */
using System;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Utilities.Imaging
{
    public interface INativeVideo : IDisposable
    {
        string Id { get; }
        TimeSpan StartTimeOffset { get; set; }
        MediaDuration Duration { get; set; }
        MediaSize MaxResolution { get; }
        MediaTracking Tracking { get; }
        bool ContainsVideo { get; }
    }
}
