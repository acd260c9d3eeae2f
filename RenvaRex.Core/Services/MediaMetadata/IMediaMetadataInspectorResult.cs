/*
 * Metadata read from media: a Valid flag, a nullable Created date and a Point Location, each of
 * the last two with its own Has check.
 */
using System;
using RenvaRex.Core.Models.Common;

namespace RenvaRex.Core.Services.MediaMetadata;

public interface IMediaMetadataInspectorResult
{
    bool Valid { get; }

    DateTime? Created { get; }

    Point Location { get; }

    bool HasCreated();

    bool HasLocation();
}
