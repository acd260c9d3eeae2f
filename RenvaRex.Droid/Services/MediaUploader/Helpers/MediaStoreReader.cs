/*
 * Reads the device's shared media index through MediaStore cursors and turns each row into the
 * app's Media model, grouped into albums by bucket display name. Album lists are built first from
 * per-bucket counts. Each Album holds a callback that opens its image and video cursors only when
 * its media are enumerated. That callback merges the two newest-first streams into one
 * newest-first sequence. Single items can also be read from a content URI or from a file URI, and
 * a Firebase trace times each album load.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Database;
using Android.OS;
using Android.Provider;
using AndroidX.Loader.Content;
using Firebase.Perf;
using Firebase.Perf.Metrics;
using RenvaRex.Core;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Imaging;
using RenvaRex.Droid.Utilities.Extensions;
using Java.IO;
using File = Java.IO.File;

namespace RenvaRex.Droid.Services.MediaUploader.Helpers
{
    public static class MediaStoreReader
    {
        /// <summary>
        /// Builds a photo Media from a path and known pixel size; the mime type is fixed to JPEG,
        /// and the conversion to a Media is done by ToMediaItem.
        /// </summary>
        public static Core.Models.Imaging.Media CreateImageMedia(string path, int width, int height)
        {
            return new LocalMedia
                {
                    IdOrPath = path,
                    MimeType = "image/jpeg",
                    Size = new MediaSize
                    {
                        Width = width,
                        Height = height
                    }
                }
                .ToMediaItem();
        }

        /// <summary>
        /// Prefers the localized camera album when its image and video queries return any rows,
        /// counting both kinds together. Otherwise it picks the album with the most items, or
        /// returns null when no album exists. OrderByDescending is stable, so on a tie the
        /// alphabetically first name wins.
        /// </summary>
        public static Album GetMainAlbum(bool canAddImages, bool canAddVideos, CancellationToken cancellationToken)
        {
            var albumName = Strings.Common_Camera;
            using var imageCursor = canAddImages ? CreateImageCursor(MediaStore.Images.Media.ExternalContentUri, albumName) : null;
            using var videoCursor = canAddVideos ? CreateVideoCursor(MediaStore.Video.Media.ExternalContentUri, albumName) : null;
            if ((imageCursor != null && imageCursor.Count > 0) || (videoCursor != null && videoCursor.Count > 0))
            {
                // Example: 120 camera images and 8 camera videos give a count of 128; a disabled
                // media kind has a null cursor and adds 0.
                var mediaItemsCount = (uint)((imageCursor?.Count ?? 0) + (videoCursor?.Count ?? 0));
                return GetAlbum(albumName, mediaItemsCount, canAddImages, canAddVideos, cancellationToken);
            }

            return GetAlbumsNamesAndCount(canAddImages, canAddVideos)
               .OrderByDescending(c => c.Count)
               .Select(c => GetAlbum(c.Name, c.Count, canAddImages, canAddVideos, cancellationToken))
               .FirstOrDefault();
        }

        /// <summary>
        /// The camera album comes first. The remaining albums keep the name order from
        /// GetAlbumsNamesAndCount, because OrderBy is stable.
        /// </summary>
        public static List<Album> GetAlbums(bool canAddImages, bool canAddVideos, CancellationToken cancellationToken)
        {
            var mainAlbum = Strings.Common_Camera;
            return GetAlbumsNamesAndCount(canAddImages, canAddVideos)
                .OrderBy(c => c.Name == mainAlbum ? 0 : 1)
                .Select(c => GetAlbum(c.Name, c.Count, canAddImages, canAddVideos, cancellationToken))
                .ToList();
        }

        /// <summary>
        /// Only the name and the already known count are captured. No cursor is opened here; the
        /// media query runs each time the Album invokes the callback with its own token.
        /// </summary>
        public static Album GetAlbum(string name, uint count, bool canAddImages, bool canAddVideos, CancellationToken cancellationToken)
        {
            return new Album(
                name,
                () => count,
                mediaCancellationToken => GetMedias(name, canAddImages, canAddVideos, mediaCancellationToken));
        }

        /// <summary>
        /// As an iterator, nothing below runs until enumeration starts, and cancellation is only
        /// checked once at that point.
        /// </summary>
        private static IEnumerable<Core.Models.Imaging.Media> GetMedias(string name, bool canAddImages, bool canAddVideos, CancellationToken cancellationToken) 
        {
            if (cancellationToken.IsCancellationRequested)
                yield break;

            // Gives the enumerating thread a Looper if it has none, before any CursorLoader is
            // created on it.
            if (Looper.MyLooper() == null)
            {
                Looper.Prepare();
            }


            // The cursors and the tracer stay open for the whole enumeration. They are disposed
            // when the loop ends or the consumer disposes the enumerator early.
            using var imageCursor = canAddImages ? CreateImageCursor(MediaStore.Images.Media.ExternalContentUri, name) : null;
            using var videoCursor = canAddVideos ? CreateVideoCursor(MediaStore.Video.Media.ExternalContentUri, name) : null;
            using var albumTimeTracer = new AlbumTimeTracer(name, imageCursor?.Count, videoCursor?.Count);
            foreach (var m in GetMedias(name, imageCursor, videoCursor, cancellationToken))
            {
                yield return m;
            }
        }

        /// <summary>
        /// Content URIs are queried with an empty album, so no bucket filter applies, and only the
        /// first row is used. Other URIs are read directly from the file. An empty cursor yields
        /// the default tuple, whose Media is null.
        /// </summary>
        public static Core.Models.Imaging.Media GetMedia(MediaTypes type, Android.Net.Uri uri)
        {
            if (uri == null)
                return null;

            switch (type)
            {
                case MediaTypes.Photo:
                    return uri.IsContentMediaUri()
                        ? GetImages(string.Empty, CreateImageCursor(uri), default(CancellationToken)).FirstOrDefault().Media
                        : GetImageFromPhysicalUri(uri);
                case MediaTypes.Video:
                    return uri.IsContentMediaUri()
                        ? GetVideos(CreateVideoCursor(uri), default(CancellationToken)).FirstOrDefault().Media
                        : GetVideoFromPhysicalUri(uri);

                default:
                    return null;
            }
        }

        /// <summary>
        /// The size comes from the bitmap's own metadata, with no album or mime hint. The display
        /// size is then derived from it by FitOnWidth with 2160.
        /// </summary>
        public static Core.Models.Imaging.Media GetImageFromPhysicalUri(Android.Net.Uri uri)
        {
            var media = new Core.Models.Imaging.Media
            {
                Type = MediaTypes.Photo,
                LocalImageItem = new LocalMedia
                {
                    IdOrPath = uri.ToString(),
                    MimeType = "image/jpeg"
                }
            };

            media.LocalImageItem.Size = BitmapMetadataLoader.GetBitmapSize(media.LocalImageItem.IdOrPath, string.Empty, string.Empty);
            media.Size = media.LocalImageItem.Size.FitOnWidth(2160);
            return media;
        }

        /// <summary>
        /// Both the thumbnail item and the video item point at the same URI.
        /// </summary>
        public static Core.Models.Imaging.Media GetVideoFromPhysicalUri(Android.Net.Uri uri)
        {
            var media = new Core.Models.Imaging.Media
            {
                Type = MediaTypes.Video,
                LocalImageItem = new LocalMedia
                {
                    IdOrPath = uri.ToString(),
                    MimeType = "image/jpeg"
                },
                LocalVideoItem = new LocalMedia
                {
                    IdOrPath= uri.ToString(),
                    MimeType = "video/mp4"
                }
            };

            var metadata = VideoMetadataLoader.GetVideoMetadata(media.LocalImageItem.IdOrPath);
            // When no metadata can be read, the Media is returned without sizes or duration.
            if (metadata != null)
            {
                media.LocalImageItem.Size = metadata.Size;
                media.LocalVideoItem.Size = metadata.Size;
                media.VideoFullDuration = new MediaDuration(metadata.Duration);
                media.Size = media.LocalImageItem.Size.FitOnWidth(2160);
            }

            return media;
        }

        /// <summary>
        /// With no video cursor the images are passed through unmerged. A null image cursor with a
        /// video cursor still works, because GetImages then yields nothing and MixEnumerables
        /// drains the videos.
        /// </summary>
        private static IEnumerable<Core.Models.Imaging.Media> GetMedias(string albumName, ICursor imageCursor, ICursor videoCursor, CancellationToken cancellationToken)
        {
            if (videoCursor == null)
                return GetImages(albumName, imageCursor, cancellationToken).Select(c => c.Media);

            return MixEnumerables(GetImages(albumName, imageCursor, cancellationToken), GetVideos(videoCursor, cancellationToken));
        }

        /// <summary>
        /// Merges two sequences that are each sorted newest first into one newest-first sequence.
        /// It holds one pending item from one side and pulls from the other side until the pending
        /// item is the newer one. Example with images dated 10,5 and videos 8,3: the output is
        /// image 10, video 8, image 5, video 3.
        /// </summary>
        private static IEnumerable<Core.Models.Imaging.Media> MixEnumerables(IEnumerable<(Core.Models.Imaging.Media Media, DateTime date)> imagesEnumerable, IEnumerable<(Core.Models.Imaging.Media Media, DateTime date)> videoEnumerable)
        {
            using var imageEnumerator = imagesEnumerable.GetEnumerator();
            using var videoEnumerator = videoEnumerable.GetEnumerator();

            var currentEnumerator = imageEnumerator;
            if (currentEnumerator.MoveNext())
            {
                var (currentMedia, currentDate) = currentEnumerator.Current;
                // The pending item is an image, so the next comparison pulls from the videos.
                currentEnumerator = videoEnumerator;

                while (currentEnumerator.MoveNext())
                {
                    var (otherMedia, otherDate) = currentEnumerator.Current;
                    // A strictly newer pending item is emitted, and the pulled item becomes
                    // pending. Pulling then switches to the other side. On equal dates the pulled
                    // item goes out first.
                    if (currentDate > otherDate)
                    {
                        yield return currentMedia;

                        (currentMedia, currentDate) = (otherMedia, otherDate);
                        currentEnumerator = currentEnumerator != imageEnumerator ? imageEnumerator : videoEnumerator;
                    }
                    else
                    {
                        yield return otherMedia;
                    }
                }

                // The side being pulled is exhausted, so the pending item is the newest one left.
                yield return currentMedia;
            }

            // Only one side can still hold items here; MoveNext on an already finished enumerator
            // returns false, so draining both is harmless.
            while (imageEnumerator.MoveNext())
            {
                yield return imageEnumerator.Current.Media;
            }

            while (videoEnumerator.MoveNext())
            {
                yield return videoEnumerator.Current.Media;
            }
        }

        /// <summary>
        /// Column indexes are looked up once per cursor, and each row then becomes a Media with its
        /// date. Rows come back in the cursor's newest-first order. Cancellation is checked before
        /// every row.
        /// </summary>
        public static IEnumerable<(Core.Models.Imaging.Media Media, DateTime date)> GetImages(string albumName, ICursor imageCursor, CancellationToken token)
        {
            if (imageCursor == null)
                yield break;

            var idIndex = imageCursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.Id);
            var widthIndex = imageCursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.Width);
            var heightIndex = imageCursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.Height);
            var orientationIndex = imageCursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.Orientation);
            var dateAddedIndex = imageCursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.DateAdded);
            var mimeIndex = imageCursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.MimeType);
            string mimeType = null;
            Core.Models.Imaging.Media media = null;
            // Starts at the current time and keeps the last row's date, so a row that fails before
            // its date is read is logged with the previous value.
            var date = DateTime.Now;
            while (!token.IsCancellationRequested && (imageCursor?.MoveToNext() ?? false))
            {
                try
                {
                    date = FromUnixTime(imageCursor.GetLong(dateAddedIndex));
                    mimeType = imageCursor.GetString(mimeIndex);
                    media = new Core.Models.Imaging.Media
                    {
                        Id = imageCursor.GetLong(idIndex).ToString(),
                        Type = MediaTypes.Photo,
                        LocalImageItem = new LocalMedia
                        {
                            IdOrPath = ContentUris.WithAppendedId(MediaStore.Images.Media.ExternalContentUri, imageCursor.GetLong(idIndex)).ToString(),
                            MimeType = "image/jpeg"
                        }
                    };

                    // Cursor dimensions are used when present; when width or height is zero, the
                    // size is read from the image itself using the album and mime type.
                    media.LocalImageItem.Size = GetSize(widthIndex, heightIndex, orientationIndex, imageCursor) ?? BitmapMetadataLoader.GetBitmapSize(media.LocalImageItem.IdOrPath, albumName, mimeType);
                    media.Size = media.LocalImageItem.Size.FitOnWidth(2160);
                }
                catch (Exception ex)
                {
                    // A failing row is logged and enumeration continues with the next row instead
                    // of stopping.
                    RenvaRexLogger.Instance.Exception(ex, new Dictionary<string, string>
                    {
                        [nameof(LocalMedia.MimeType)] = mimeType,
                        [nameof(LocalMedia.IdOrPath)] = media?.LocalImageItem?.IdOrPath ?? string.Empty,
                        ["Album"] = albumName,
                        ["Date"] = date.ToString()
                    });
                }

                yield return (media, date);
            }
        }

        /// <summary>
        /// Returns null when either dimension is zero so the caller falls back to reading the file.
        /// For a 90 or 270 degree rotation the stored sides are swapped; example: width 4000,
        /// height 3000, orientation 90 gives 3000 by 4000.
        /// </summary>
        private static MediaSize? GetSize(int widthIndex, int heightIndex, int? orientationIndex, ICursor imageCursor)
        {
            var width = imageCursor.GetInt(widthIndex);
            var height = imageCursor.GetInt(heightIndex);
            var orientation = orientationIndex == null ? 0 : imageCursor.GetInt(orientationIndex.Value);
            if (width == 0 || height == 0)
                return null;

            return orientation == 90 || orientation == 270
                ? new MediaSize
                {
                    Width = height,
                    Height = width
                }
                : new MediaSize
                {
                    Width = width,
                    Height = height
                };
        }

        /// <summary>
        /// Works like GetImages, but each row's size and duration come from the video's metadata
        /// rather than from cursor columns.
        /// </summary>
        private static IEnumerable<(Core.Models.Imaging.Media Media, DateTime date)> GetVideos(ICursor videoCursor, CancellationToken token)
        {
            if (videoCursor == null)
                yield break;

            var idIndex = videoCursor.GetColumnIndex(MediaStore.Video.Media.InterfaceConsts.Id);
            var dateAddedIndex = videoCursor.GetColumnIndex(MediaStore.Video.Media.InterfaceConsts.DateAdded);
            var mimeIndex = videoCursor.GetColumnIndex(MediaStore.Video.Media.InterfaceConsts.MimeType);
            Core.Models.Imaging.Media media = null;
            var date = DateTime.Now;
            while (!token.IsCancellationRequested && videoCursor.MoveToNext())
            {
                try
                {
                    date = FromUnixTime(videoCursor.GetLong(dateAddedIndex));
                    media = new Core.Models.Imaging.Media
                    {
                        Type = MediaTypes.Video,
                        LocalImageItem = new LocalMedia
                        {
                            IdOrPath = ContentUris.WithAppendedId(MediaStore.Video.Media.ExternalContentUri, videoCursor.GetLong(idIndex)).ToString(),
                            MimeType = "image/jpeg"
                        },
                        LocalVideoItem = new LocalMedia
                        {
                            IdOrPath = ContentUris.WithAppendedId(MediaStore.Video.Media.ExternalContentUri, videoCursor.GetLong(idIndex)).ToString(),
                            MimeType = videoCursor.GetString(mimeIndex)
                        }
                    };

                    var metadata = VideoMetadataLoader.GetVideoMetadataLazily(media.LocalImageItem.IdOrPath);
                    // Rows without readable metadata are skipped entirely, so the number yielded
                    // can be lower than the cursor's count.
                    if (metadata == null)
                        continue;

                    media.LocalImageItem.Size = metadata.Size;
                    media.LocalVideoItem.Size = metadata.Size;
                    media.VideoFullDuration = metadata.Duration;
                    media.Size = metadata.Size.FitOnWidth(2160);
                }
                catch (Exception ex)
                {
                    RenvaRexLogger.Instance.Exception(ex, new Dictionary<string, string>
                    {
                        [nameof(LocalMedia.MimeType)] = media?.LocalVideoItem?.MimeType ?? "video",
                        [nameof(LocalMedia.IdOrPath)] = media?.LocalImageItem?.IdOrPath ?? string.Empty,
                        ["Date"] = date.ToString()
                    });
                }

                yield return (media, date);
            }
        }

        /// <summary>
        /// DATE_ADDED holds seconds since the Unix epoch in UTC; example: 90 gives the epoch plus
        /// one and a half minutes, converted to local time. AddSeconds throws when the result falls
        /// outside DateTime's range, and then the current time is returned.
        /// </summary>
        private static DateTime FromUnixTime(long unixTime)
        {
            try
            {
                var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

                var date = epoch.AddSeconds(unixTime);
                return date.ToLocalTime();
            }
            catch (Exception)
            {
                RenvaRexLogger.Instance.Error("Invalid seconds to add to epoc " + unixTime);
            }

            return DateTime.Now;
        }

        /// <summary>
        /// Counts rows per bucket name in the shared Files collection, filtered by media type. With
        /// neither kind allowed, no query runs and the list is empty. Example: names Camera,
        /// Screenshots, Camera give (Camera, 2) and (Screenshots, 1), sorted by name.
        /// </summary>
        private static List<(string Name, uint Count)> GetAlbumsNamesAndCount(bool canAddImages, bool canAddVideos)
        {
            var projections = new[] { MediaStore.Files.InterfaceConsts.MediaType, MediaStore.Video.Media.InterfaceConsts.BucketDisplayName };
            var filters = canAddImages && canAddVideos ? $"{MediaStore.Files.InterfaceConsts.MediaType}={(int) MediaType.Image} OR {MediaStore.Files.InterfaceConsts.MediaType}={(int) MediaType.Video}"
                : canAddImages ? $"{MediaStore.Files.InterfaceConsts.MediaType}={(int) MediaType.Image}" 
                : canAddVideos ? $"{MediaStore.Files.InterfaceConsts.MediaType}={(int) MediaType.Video}" 
                : string.Empty;
            if (string.IsNullOrWhiteSpace(filters))
            {
                return new List<(string Name, uint Count)>();
            }

            // LoadInBackground runs the query synchronously on the calling thread, and the cursor
            // is disposed once the list has been materialized.
            using var uri = MediaStore.Files.GetContentUri("external");
            using var loader = new AndroidX.Loader.Content.CursorLoader(Application.Context, uri, projections, filters, null, null);
            using var cursor = (ICursor) loader.LoadInBackground();
            return cursor.ReadAllAlbumNames()
                .GroupBy(c => c)
                .Select(g => new
                {
                    g,
                    count = g.Count()
                })
                .Where(a => a.count > 0)
                .OrderBy(a => a.g.Key)
                .Select(a => (a.g.Key, (uint)a.count))
                .ToList();
        }

        /// <summary>
        /// A blank album means no selection, so every row of the URI is returned. Otherwise the
        /// bucket name is passed as a selection argument rather than written into the SQL. Rows are
        /// sorted by date added, newest first, which is the order MixEnumerables relies on. The
        /// caller owns the returned cursor.
        /// </summary>
        private static ICursor CreateCursor(Android.Net.Uri uri, string[] projections, string album)
        {
            var selection = string.IsNullOrWhiteSpace(album) ? null : $"{MediaStore.Images.Media.InterfaceConsts.BucketDisplayName} = ?";
            var selectionArgs = string.IsNullOrWhiteSpace(album) ? null : new[] { album };
            var orderBy = $"{MediaStore.Images.Media.InterfaceConsts.DateAdded} DESC";
            var loader = new AndroidX.Loader.Content.CursorLoader(Application.Context, uri, projections, selection, selectionArgs, orderBy);
            return (ICursor)loader.LoadInBackground();
        }

        private static ICursor CreateVideoCursor(Android.Net.Uri uri, string album = null)
        {
            var projections = new string[] { MediaStore.Video.Media.InterfaceConsts.Id, MediaStore.Video.Media.InterfaceConsts.BucketDisplayName, MediaStore.Video.Media.InterfaceConsts.DateAdded, MediaStore.Video.Media.InterfaceConsts.MimeType };
            return CreateCursor(uri, projections, album);
        }

        private static ICursor CreateImageCursor(Android.Net.Uri uri, string album = null)
        {
            var projections = new[] { MediaStore.Images.Media.InterfaceConsts.Id, MediaStore.Images.Media.InterfaceConsts.BucketDisplayName, MediaStore.Images.Media.InterfaceConsts.DateAdded, MediaStore.Images.Media.InterfaceConsts.Width, MediaStore.Images.Media.InterfaceConsts.Height, MediaStore.Images.Media.InterfaceConsts.Orientation, MediaStore.Images.Media.InterfaceConsts.DateAdded, MediaStore.Images.Media.InterfaceConsts.MimeType };
            return CreateCursor(uri, projections, album);
        }

        /// <summary>
        /// Yields one bucket name per row. If a row cannot be read, the previous row's name is
        /// yielded again.
        /// </summary>
        private static IEnumerable<string> ReadAllAlbumNames(this ICursor cursor)
        {
            var bucketDisplayName = "";
            var bucketDisplayNameIndex = cursor.GetColumnIndex(MediaStore.Video.Media.InterfaceConsts.BucketDisplayName);
            while (cursor.MoveToNext())
            {
                try
                {
                    bucketDisplayName = cursor.GetString(bucketDisplayNameIndex);
                }
                catch (Exception ex)
                {
                    RenvaRexLogger.Instance.Exception(ex, null);
                }

                yield return bucketDisplayName;
            }
        }

        /// <summary>
        /// The folder is a subfolder of the app-specific external Movies directory. It is created
        /// when missing, and an exception is thrown if creation fails.
        /// </summary>
        public static Java.IO.File GetAppMoviesFolder(Context context)
        {
            var moviesFolder = new Java.IO.File(context.GetExternalFilesDir(Android.OS.Environment.DirectoryMovies) + File.Separator + "FishingSpots");
            if (!moviesFolder.Exists() && !moviesFolder.Mkdirs())
                throw new InvalidOperationException("Could not create FishingSpots movies folder. Tried on path " + moviesFolder.AbsolutePath);

            return moviesFolder;
        }

        /// <summary>
        /// Wraps a Firebase performance trace for one album load. It starts when constructed and
        /// ends on Dispose, which GetMedias calls through its using statement when enumeration
        /// ends.
        /// </summary>
        private class AlbumTimeTracer : IDisposable
        {
            string _albumName;
            Firebase.Perf.Metrics.Trace _trace;
            Stopwatch _localTimer;
            public AlbumTimeTracer(string albumName, int? imageCount, int? videoCount)
            {
                _albumName = albumName;
                _trace = FirebasePerformance.StartTrace("album_load");
                _trace.Start();

                // The counts are recorded as text, and a missing cursor is recorded as "0".
                _trace.PutAttribute("album_name", albumName);
                _trace.PutAttribute("image_count", (imageCount ?? 0).ToString());
                _trace.PutAttribute("video_count", (videoCount ?? 0).ToString());
            }

            public void Dispose()
            {
                _trace.Stop();
                _trace.Dispose();
                _trace = null;
            }
        }
    }
}
