/*
 * Reads albums from the device media store, collects shared media, and prepares local photos and
 * videos for upload. Album queries run on the thread pool through MediaStoreReader.
 * SaveMediaForUploadAsync picks one of three paths from the media type and the requested read
 * type: it compresses a photo, prepares a video through VideoLoader, or resizes and compresses a
 * frame taken from a video. Each path saves its result to savePath. The shorter overload only
 * supplies default width and byte limits, and ConsumeSharedMedias logs any failure and returns an
 * empty list.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Imaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using RenvaRex.Droid.Services.MediaUploader.Helpers;

namespace RenvaRex.Droid.Services.MediaUploader
{
    /// <summary>
    /// Keeps only a log; all media work goes to static helpers, so an instance holds no state
    /// between calls.
    /// </summary>
    public class MediaLibrary : IMediaLibrary
    {
        /// <summary>
        /// Used only by ConsumeSharedMedias.
        /// </summary>
        private readonly ILog _log;

        public MediaLibrary(ILog log)
        {
            _log = log;
        }

        /// <summary>
        /// Both flags default to false here, while GetAlbumsAsync defaults them to true.
        /// </summary>
        public Task<Album> GetMainAlbum(CancellationToken cancellationToken, bool canAddImages = false, bool canAddVideos = false)
        {
            // If the token is already cancelled before the work starts, Task.Run returns a
            // cancelled task without running the lambda.
            return Task.Run(() =>
            {
                // Needed to load thumbnails from background thread
                if (Looper.MyLooper() == null)
                    Looper.Prepare();

                // Pool threads are reused, and Looper.Prepare throws on a thread that already has
                // a looper, which is why the null check comes first.
                return MediaStoreReader.GetMainAlbum(canAddImages, canAddVideos, cancellationToken);
            }, cancellationToken);
        }

        public Task<List<Album>> GetAlbumsAsync(CancellationToken cancellationToken, bool canAddImages = true, bool canAddVideos = true)
        {
            return Task.Run(() =>
            {
                // Needed to load thumbnails from background thread
                if (Looper.MyLooper() == null)
                    Looper.Prepare();

                return MediaStoreReader.GetAlbums(canAddImages, canAddVideos, cancellationToken);
            }, cancellationToken);
        }

        public async Task ClearCacheAsync()
        {
            // The cache itself lives in BitmapLoader; this only awaits its clearing.
            await BitmapLoader.ClearCacheAsync();
        }

        public Task<Stream> SaveMediaForUploadAsync(Media media, MediaTypes readAs, string savePath, CancellationToken cancellationToken, Action<float> progressCallback)
        {
            // Example: 1024 * 1024 * 5 / 2 = 2,621,440 bytes.
            long _maxBytesSize = 1024 * 1024 * 5 / 2;// 2.5MB
            // Maximum width in pixels; the called overload leaves height unbounded.
            var _maxWidth = 2160;

            // Both limits are used by the photo paths only; the video path ignores them.
            return SaveMediaForUploadAsync(media, readAs, savePath, _maxWidth, _maxBytesSize, cancellationToken, progressCallback);
        }

        public async Task<Stream> SaveMediaForUploadAsync(Media media, MediaTypes readAs, string savePath, int maxWidth, long maxBytesSize, CancellationToken cancellationToken, Action<float> progressCallback)
        {

            if (media.Type == MediaTypes.Photo && readAs == MediaTypes.Photo && media.LocalImageItem != null)
            {
                // Height is unbounded, so only width limits the resize; 3 is passed on to the
                // compressor unchanged.
                using (var mediaStream = await BitmapLoader.GetCompressedBitmap(media.LocalImageItem.IdOrPath, maxWidth, int.MaxValue, 3, maxBytesSize,
                    cancellationToken, progressCallback))
                {
                    // A null stream from the compressor gives a null result and nothing is saved.
                    // The using block disposes the compressed stream, and the caller receives the
                    // stream that SaveTo returns.
                    if (mediaStream != null)
                        return await mediaStream.SaveTo(savePath);

                    return null;
                }

            }
            else if (media.Type == MediaTypes.Video && readAs == MediaTypes.Video && media.LocalVideoItem != null)
            {
                // No width or byte limit is passed here; VideoLoader alone decides how the video
                // is prepared.
                return await VideoLoader.PrepareVideo(global::Android.App.Application.Context, media, savePath, progressCallback, cancellationToken);
            }
            else if (media.Type == MediaTypes.Video && readAs == MediaTypes.Photo && media.LocalVideoItem != null)
            {
                // For a video read as an image, the frame at VideoStartTimeOffset is used as the
                // picture.
                var bitmap = BitmapLoader.ResizeBitmap(await LocalMediaResolver.GetThumbnail(media.LocalVideoItem.IdOrPath, media.VideoStartTimeOffset), maxWidth, int.MaxValue);

                // The frame is compressed to the same byte limit as a photo.
                using (var mediaStream = await BitmapLoader.CompressBitmap(bitmap, maxBytesSize, cancellationToken, progressCallback))
                {
                    if (mediaStream != null)
                        return await mediaStream.SaveTo(savePath);

                    return null;
                }
            }

            // Any other combination of media type and read mode, or a missing local item, yields
            // null.
            return null;
        }

        public async Task<List<Media>> ConsumeSharedMedias(CancellationToken cancellationToken)
        {
            try
            {
                // The await sits inside the try, so failures of the asynchronous work are caught
                // as well, not only synchronous throws.
                return await SharedMediaManager.ConsumeSharedMedias(cancellationToken);
            }
            catch (Exception e)
            {
                // Failures come back as an empty list so callers never see an exception here.
                _log.Exception(e);

                // A new list is returned on each failure, so callers may change it.
                return new List<Media>();
            }
        }
    }
}
