using System;
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Services.MediaMetadata;

/// <summary>
/// What was read from a media file: Valid is false when nothing could be read.
/// </summary>
public class MediaMetadataInspectorResult : IMediaMetadataInspectorResult
{
    public MediaMetadataInspectorResult(bool valid, DateTime? created = null, Point location = null)
    {
        Valid = valid;
        Created = created;
        Location = location;
    }

    public bool Valid { get; }

    public DateTime? Created { get; }

    public Point Location { get; }

    public bool HasCreated() => Created.HasValue;

    public bool HasLocation() => Location?.Latitude != null && Location.Longitude != null;
}
