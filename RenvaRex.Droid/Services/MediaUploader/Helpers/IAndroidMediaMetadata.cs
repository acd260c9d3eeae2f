/*
 * Exposes an optional creation time and a location coordinate for a media item.
 */
using System;
using RenvaRex.Core.Models;

namespace RenvaRex.Droid.Services.MediaUploader.Helpers
{
    public interface IAndroidMediaMetadata
    {
        DateTime? Created { get; }

        Coordinate Location { get; }
    }
}
