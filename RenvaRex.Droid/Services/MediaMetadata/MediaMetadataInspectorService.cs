/*
 * Reads the capture time and location of a media item on a thread-pool task, using EXIF data for
 * photos and video metadata for videos, and wraps them in a MediaMetadataInspectorResult. The
 * result is marked successful only when at least one of the two values is present. Anything else,
 * including any exception, yields the unsuccessful default.
 */
using System;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services.MediaMetadata;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Droid.Services.MediaUploader.Helpers;

namespace RenvaRex.Droid.Services.MediaMetadata
{
    public class MediaMetadataInspectorService : IMediaMetadataInspectorService
    {
        private readonly IMediaLibrary _mediaLibrary;

        public MediaMetadataInspectorService(IMediaLibrary mediaLibrary)
        {
            _mediaLibrary = mediaLibrary;
        }

        public Task<IMediaMetadataInspectorResult> GetMetadata(Media media)
        {
            return Task.Run<IMediaMetadataInspectorResult>(async () =>
            {
                MediaMetadataInspectorResult result = new MediaMetadataInspectorResult(false);
                
                try
                {
                    // A null return from GetNativeMetadata makes the next line throw
                    // NullReferenceException, which the empty catch turns into the unsuccessful
                    // result.
                    IAndroidMediaMetadata metadata = GetNativeMetadata(media);
                    if (metadata.Location != null || metadata.Created.HasValue)
                    {
                        result = new MediaMetadataInspectorResult(true, metadata.Created,
                                                                  metadata.Location?.ToPoint());
                    }
                }
                catch (Exception)
                { }

                return result;
            });
        }

        private IAndroidMediaMetadata GetNativeMetadata(Media media)
        {
            if (media.Type == Core.Enums.MediaTypes.Photo && media.LocalImageItem?.IdOrPath != null)
            {
                return BitmapMetadataLoader.GetExifData(media.LocalImageItem.IdOrPath);
            }
            else if (media.LocalVideoItem?.IdOrPath != null)
            {
                return VideoMetadataLoader.GetVideoMetadata(media.LocalVideoItem.IdOrPath);
            }
            
            return null;
        }
    }
}
