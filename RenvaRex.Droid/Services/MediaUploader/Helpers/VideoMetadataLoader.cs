/*
 * Reads a video's size, duration, creation date and location with MediaMetadataRetriever, either
 * at once or lazily. LazyVideoMetadata shares one Lazy<VideoMetadata>, so the retriever runs at
 * most once, on first access to Size, Duration, Created or Location. A failed read then shows up
 * as default values rather than null. GetVideoMetadata returns null whenever parsing or extraction
 * throws.
 */
using Android.Media;
using RenvaRex.Core.Models;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Imaging;
using System;
using AppApplication = Android.App.Application;

namespace RenvaRex.Droid.Services.MediaUploader.Helpers
{
    public static class VideoMetadataLoader
    {
        public class LazyVideoMetadata
        {
            /// <summary>
            /// With Lazy's default mode the producer runs once even under concurrent access, and
            /// every property reads the same result.
            /// </summary>
            private readonly Lazy<VideoMetadata> _lazyMetadata;

            public MediaSize Size { get; }
            public MediaDuration Duration { get; }
            public Lazy<DateTime?> Created { get; }
            public Lazy<Coordinate> Location { get; }

            public LazyVideoMetadata(Func<VideoMetadata> metadataProducer)
            {
                _lazyMetadata = new Lazy<VideoMetadata>(metadataProducer);

                Size = new MediaSize(() => _lazyMetadata.Value?.Size ?? new MediaSize());
                Created = new Lazy<DateTime?>(() => _lazyMetadata.Value?.Created);
                Location = new Lazy<Coordinate>(() => _lazyMetadata.Value?.Location);
                Duration = new MediaDuration((setTime) =>
                {
                    // A null metadata result still reports TimeSpan.Zero, marked as Valid.
                    setTime?.Invoke(
                        _lazyMetadata?.Value?.Duration ?? TimeSpan.Zero,
                        MediaDuration.DurationType.Valid
                    );
                });
            }
        }

        public class VideoMetadata : IAndroidMediaMetadata
        {
            public MediaSize Size { get; set; }
            public TimeSpan Duration { get; set; }
            public DateTime? Created { get; set; }
            public Coordinate Location { get; set; }
        }

        public static LazyVideoMetadata GetVideoMetadataLazily(string path)
        {
            return new LazyVideoMetadata(() => GetVideoMetadata(path));
        }

        public static VideoMetadata GetVideoMetadata(string path)
        {
            try
            {
                var uri = Android.Net.Uri.Parse(path);
                return GetVideoMetadata(uri);
            }
            catch
            {
                return null;
            }
        }

        public static VideoMetadata GetVideoMetadata(Android.Net.Uri uri)
        {
            try
            {
                using (var retriever = new MediaMetadataRetriever())
                {
                    retriever.SetDataSource(AppApplication.Context, uri);
                    
                    var rotation = retriever.ExtractMetadata(MetadataKey.VideoRotation);
                    // int.Parse throws on a missing key, and the catch below turns that into a
                    // null result.
                    var height = int.Parse(retriever.ExtractMetadata(MetadataKey.VideoHeight));
                    var width = int.Parse(retriever.ExtractMetadata(MetadataKey.VideoWidth));
                    // The Duration key is in milliseconds: "12500" gives 12.5 seconds.
                    var durationSeconds = double.Parse(retriever.ExtractMetadata(MetadataKey.Duration)) / 1000.0;
                    var location = retriever.ExtractMetadata(MetadataKey.Location);
                    var createDate = retriever.ExtractMetadata(MetadataKey.Date);
                    // Rotation 90 or 270 swaps the reported size: a 1920x1080 stream with rotation
                    // "90" becomes Width 1080, Height 1920, while 0, 180 or a missing value keep
                    // it as is.
                    var isVideoRotated = rotation == "90" || rotation == "270";

                    // Date and location are converted only when present, leaving Created or
                    // Location null otherwise.
                    var date = createDate?.DateTimeFromVideo();
                    var coordinate = location?.LocationFromVideo();

                    return new VideoMetadata()
                    {
                        Duration = TimeSpan.FromSeconds(durationSeconds),
                        Size = isVideoRotated ? new MediaSize() { Width = height, Height = width } : new MediaSize() { Width = width, Height = height },
                        Created = date,
                        Location = coordinate
                    };
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
