/*
 * Prepares a user's selected video clip as a file stream, falling back through several strategies.
 * PrepareVideo first re-encodes with VideoEncoder's codec choice, then with AVC forced, and then
 * either trims without re-encoding or copies the raw file. Each failed attempt is logged through
 * Report with a label naming the strategy. Cancellation at any stage yields null rather than an
 * exception. The whole sequence runs inside a Firebase performance trace.
 */
using Android.Content;
using Android.Net;
using Com.Solrolin.Android.Litr.IO;
using Firebase.Perf;
using RenvaRex.Core;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Droid.Services.MediaUploader.Helpers
{
    public static class VideoLoader
    {
        public class VideoConvertionException : System.Exception
        {
            public VideoConvertionException(System.Exception inner) : base("Failed to encode video", inner) { }
        }

        /// <summary>
        /// Returns false when the media has no local path or when the export dry run throws. The
        /// exception is logged with the path.
        /// </summary>
        public static async Task<bool> CanPrepareVideo(Context context, Media media)
        {
            var path = media?.LocalVideoItem?.IdOrPath;
            if (path == null)
                return false;

            var uri = Android.Net.Uri.Parse(path);
            try
            {
                await VideoEncoder.SimulateExportPreparationAsync(context, uri);
                return true;
            }
            catch (System.Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex, new Dictionary<string, string> { ["url"] = path });
                return false;
            }
        }

        /// <summary>
        /// The trace from TraceExportPerformance is disposed when the method returns, so it covers
        /// every fallback attempt. A null result means cancellation, a transform that ended as
        /// cancelled, or failure of all strategies.
        /// </summary>
        public static async Task<Stream?> PrepareVideo(Context context, Media media, string savePath, Action<float> progressCallback, CancellationToken cancellationToken)
        {
            var path = media.LocalVideoItem.IdOrPath;
            var uri = Android.Net.Uri.Parse(path);
            var range = GetTimeRange(media);

            using var _ = TraceExportPerformance(media);
            
            try
            {
                return await TrimVideoAndReencode(context, uri, range, savePath, progressCallback, false, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                return null;
            }
            catch (System.Exception outerEx)
            {
                Report(new VideoConvertionException(outerEx), "default", media);

                // Try using another method
                try
                {
                    return await TrimVideoAndReencode(context, uri, range, savePath, progressCallback, true, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    return null;
                }
                catch (System.Exception ex2)
                {
                    Report(new VideoConvertionException(ex2), "forceAvc", media);

                    // Trimming is needed only when the selected part is more than one second
                    // shorter than the full video. For example, a 30 s source with 10 s selected
                    // trims, while 20 s selected from 20.5 s is copied whole.
                    var needsToTrim = media.VideoFullDuration.InSeconds - media.VideoDuration.InSeconds > 1;

                    try
                    {
                        if (needsToTrim)
                        {
                            return await TrimVideoWithoutReencoding(context, uri, range, savePath, progressCallback, cancellationToken);
                        }
                        else
                        {
                            return await CopyVideoFileAndOpenStream(path, savePath, progressCallback);
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        return null;
                    }
                    catch (System.Exception ex3)
                    {
                        Report(new VideoConvertionException(ex3), needsToTrim ? "trimmed_original" : "raw_original", media);
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Logs the exception with the fallback label and media details. Settings fields are filled
        /// only when the inner exception is a VideoExportException with settings, so they are null
        /// for TrimVideo and copy failures. The HEVC capability is probed again at logging time.
        /// </summary>
        private static void Report(VideoConvertionException? ex, string fallbackType, Media media)
        {
            var exportSettings = (ex?.InnerException as VideoEncoder.VideoExportException)?.VideoSettings;
            var logger = RenvaRexLogger.Instance;
            logger.Exception(ex, new Dictionary<string, string>
            {
                ["export_can_use_hevc"] = VideoEncoder.CanEncodeUsingHevc().ToString(),

                ["export_fallbackType"] = fallbackType,

                ["media_local_url"] = media?.LocalVideoItem?.IdOrPath,
                ["media_id"] = media?.Id,
                ["media_seconds"] = (media?.VideoDuration?.InSeconds ?? 0).ToString(),

                ["audio_bitrate"] = exportSettings?.AudioBitrate.ToString()!,
                ["audio_channel_count"] = exportSettings?.AudioChannelCount.ToString()!,
                ["audio_audio_sample_rate"] = exportSettings?.AudioSampleRate.ToString()!,
                ["video_bitrate"] = exportSettings?.VideoBitrate.ToString()!,
                ["video_framerate"] = exportSettings?.VideoFrameRate.ToString()!,
                ["video_height"] = exportSettings?.VideoHeight.ToString()!,
                ["video_width"] = exportSettings?.VideoWidth.ToString()!,
                ["color_standard"] = exportSettings?.VideoStandard.ToString()!,
                ["color_range"] = exportSettings?.VideoRange.ToString()!,
                ["color_transfer"] = exportSettings?.VideoTransfer.ToString()!,
                ["color_format"] = exportSettings?.VideoFormat,
            });
        }

        /// <summary>
        /// A false result from the export is turned into null. On success the caller owns the
        /// returned read stream on savePath.
        /// </summary>
        private static async Task<Stream?> TrimVideoAndReencode(Context context, Android.Net.Uri uri, MediaRange range, string savePath, Action<float> progressCallback, bool forceAvc, CancellationToken cancellationToken)
        {
            var success = await VideoEncoder.ExportVideo(context, uri, savePath, range, progressCallback, forceAvc, cancellationToken);
            if (!success)
                return null;

            return File.OpenRead(savePath);
        }

        private static async Task<Stream?> TrimVideoWithoutReencoding(Context context, Android.Net.Uri uri, MediaRange range, string savePath, Action<float> progressCallback, CancellationToken cancellationToken)
        {
            var success = await VideoEncoder.TrimVideo(context, uri, savePath, range, progressCallback, cancellationToken);
            if (!success)
                return null;

            return File.OpenRead(savePath);
        }

        /// <summary>
        /// Progress is set to 1 before the copy starts because copying reports no intermediate
        /// steps. The result is null when the resolver returns no stream.
        /// </summary>
        private static async Task<Stream?> CopyVideoFileAndOpenStream(string idOrPath, string savePath, Action<float> progressCallback)
        {
            using var mediaStream = await LocalMediaResolver.OpenStreamAsync(idOrPath);
            progressCallback?.Invoke(1);
            return mediaStream != null ? await mediaStream.SaveTo(savePath) : null;
        }

        /// <summary>
        /// Converts the clip's offset and duration to microseconds by multiplying milliseconds by
        /// 1000. An offset of 2.5 s and a duration of 10 s give 2,500,000 to 12,500,000.
        /// </summary>
        private static MediaRange GetTimeRange(Media media)
        {
            var start = (long)(media.VideoStartTimeOffset.TotalMilliseconds * 1000);
            var end = (long)((media.VideoStartTimeOffset + media.VideoDuration.AsTimeSpan!.Value).TotalMilliseconds * 1000);
            return new MediaRange(start, end);
        }

        /// <summary>
        /// Starts the "video_export" trace and a stopwatch. Disposing the result stops both and
        /// attaches the source size and the clip and full durations. The catch swallows every
        /// error, so tracing cannot change the export outcome.
        /// </summary>
        public static IDisposable TraceExportPerformance(Media media)
        {
            var trace = FirebasePerformance.StartTrace("video_export");
            var watch = new System.Diagnostics.Stopwatch();
            watch.Start();
            return new DisposableAction(() =>
            {
                try
                {
                    watch.Stop();
                    var time = watch.Elapsed;
                    var totalSeconds = time.TotalSeconds;
                    System.Console.WriteLine($"Seconds: {totalSeconds}");

                    trace.PutAttribute("video_resolution_width", media?.LocalVideoItem?.Size.Width.ToString());
                    trace.PutAttribute("video_resolution_height", media?.LocalVideoItem?.Size.Height.ToString());
                    trace.PutAttribute("video_duration", media?.VideoDuration?.InSeconds.ToString());
                    trace.PutAttribute("video_duration_source", media?.VideoFullDuration?.InSeconds.ToString());
                    trace.Stop();
                }
                catch { }
            });
        }
    }
}
