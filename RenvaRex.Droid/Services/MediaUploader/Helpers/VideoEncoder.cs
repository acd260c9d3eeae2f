/*
 * Turns a source video, given as an Android content Uri, into an MP4 at a destination path, using
 * the LiTr MediaTransformer and the platform MediaExtractor and MediaCodecList. The public
 * ExportVideo picks HEVC or AVC from CanEncodeUsingHevc, reads the source tracks through
 * GetExportSettingsAsync, builds target MediaFormats and hands them to the private ExportVideo.
 * TrimVideo reaches the same private method with null target formats and no settings. The private
 * method bridges LiTr's callback listener to a Task through a TaskCompletionSource. Failures other
 * than cancellation come back as VideoExportException, carrying the computed settings so callers
 * can log them.
 */
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Com.Solrolin.Android.Litr;
using Com.Solrolin.Android.Litr.IO;
using RenvaRex.Core.Utilities.Imaging;
using Java.Lang;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Droid.Services.MediaUploader.Helpers
{
    public static class VideoEncoder
    {
        /// <summary>
        /// Result of the HEVC encoder probe. Values are ordered from no encoder up to hardware, and
        /// only No stops ExportVideo from choosing HEVC.
        /// </summary>
        public enum EncoderCapabitily
        {
            No = 0,
            YesSomehow,
            Software,
            Hardware
        }

        /// <summary>
        /// Values computed for one export, kept so a failure report can show what the encoder was
        /// asked to do. VideoStandard, VideoRange and VideoTransfer hold -1, -2 or -3 sentinels
        /// when GetVideoData could not read them.
        /// </summary>
        public struct ExportSettings
        {
            public int AudioBitrate, AudioSampleRate, AudioChannelCount, VideoBitrate, VideoFrameRate, VideoWidth, VideoHeight;
            public MediaFormat SourceVideoTrack, SourceAudioTrack;
            public int VideoStandard, VideoRange, VideoTransfer;
            public string VideoFormat;
        }

        /// <summary>
        /// Calls the private ExportVideo with null video and audio target formats and no settings,
        /// so a failure here wraps a null VideoSettings.
        /// </summary>
        public static async Task<bool> TrimVideo(Context context, Android.Net.Uri uri, string dstPath, MediaRange? mediaRange, Action<float> progressCallback, CancellationToken cancellationToken)
        {
            return await ExportVideo(context, uri, dstPath, null, null, mediaRange, null, progressCallback, cancellationToken);
        }

        public static async Task<bool> ExportVideo(Context context, Android.Net.Uri uri, string dstPath, MediaRange? mediaRange, Action<float> progressCallback, bool forceAvc, CancellationToken cancellationToken)
        {
            // Any probe result except No is enough to pick HEVC, so YesSomehow on pre-29 devices
            // also selects it unless forceAvc is set.
            var canUseHevc = !forceAvc && CanEncodeUsingHevc() != EncoderCapabitily.No;
            var exportMimeType = canUseHevc ? "video/hevc" : "video/avc";

            var settings = await GetExportSettingsAsync(context, uri, canUseHevc);
            using MediaFormat videoFormat = MediaFormat.CreateVideoFormat(exportMimeType, settings.VideoWidth, settings.VideoHeight);
            videoFormat.SetInteger(MediaFormat.KeyBitRate, settings.VideoBitrate);
            // KeyIFrameInterval is measured in seconds, so a key frame is requested every 5
            // seconds.
            videoFormat.SetInteger(MediaFormat.KeyIFrameInterval, 5);
            videoFormat.SetInteger(MediaFormat.KeyFrameRate, settings.VideoFrameRate);

            using MediaFormat audioFormat = MediaFormat.CreateAudioFormat("audio/mp4a-latm", settings.AudioSampleRate, settings.AudioChannelCount);
            audioFormat.SetInteger(MediaFormat.KeyBitRate, settings.AudioBitrate);

            // The using declarations keep both formats alive until the awaited transform has
            // finished.
            return await ExportVideo(context, uri, dstPath, videoFormat, audioFormat, mediaRange, settings, progressCallback, cancellationToken);
        }

        /// <summary>
        /// Starts one LiTr request under a fresh Guid id and waits on a TaskCompletionSource that
        /// TransformListener completes: true on completion, false on cancellation, or an exception
        /// on error. Cancellation therefore ends with false, not with OperationCanceledException.
        /// </summary>
        private static async Task<bool> ExportVideo(Context context, Android.Net.Uri uri, string dstPath, MediaFormat? videoTrack, MediaFormat? audioTrack, MediaRange? mediaRange, ExportSettings? settings, Action<float> progressCallback, CancellationToken cancellationToken)
        {
            try
            {
                var tcs = new TaskCompletionSource<bool>();
                using var transformer = new MediaTransformer(context);
                var requestId = Guid.NewGuid().ToString();

                // Register runs the callback at once if the token is already cancelled, which
                // happens before the request exists, so the check after Transform is needed to
                // cancel it for real.
                using var cancellationRegistration = cancellationToken.Register(() => transformer.Cancel(requestId));

                var options = new TransformationOptions.Builder()
                    .SetGranularity(100);

                if (mediaRange != null)
                    options.SetSourceMediaRange(mediaRange);

                using var listener = new TransformListener(tcs, progressCallback, cancellationRegistration);
                transformer.Transform(requestId, uri, dstPath, videoTrack, audioTrack, listener, options.Build());
                if (cancellationToken.IsCancellationRequested)
                    transformer.Cancel(requestId);
                return await tcs.Task;
            }
            catch (OperationCanceledException)
            {
                throw; // This might be expected by the user
            }
            catch (System.Exception ex)
            {
                // Any other failure, including the Throwable set by OnError, is wrapped with the
                // settings, which are null when TrimVideo was the caller.
                throw new VideoExportException(ex, settings);
            }
        }

        /// <summary>
        /// Exception whose message is the inner one's, carrying the export settings for the
        /// loader's Report.
        /// </summary>
        public class VideoExportException : System.Exception
        {
            public ExportSettings? VideoSettings { get; }

            public VideoExportException(System.Exception inner, ExportSettings? settings) : base(inner?.Message, inner)
            {
                VideoSettings = settings;
            }
        }

        /// <summary>
        /// Opens the source, finds its first video and audio tracks and adds both to a MediaMuxer
        /// writing testVideo.mp4 in the cache folder. Nothing is returned, so the only signal is
        /// whether an exception propagates; VideoLoader.CanPrepareVideo relies on that.
        /// </summary>
        public static async Task SimulateExportPreparationAsync(Context context, Android.Net.Uri uri)
        {
            using var extractor = new MediaExtractor();
            await extractor.SetDataSourceAsync(context.ContentResolver.OpenFileDescriptor(uri, "r")?.FileDescriptor);
            var videoTrack = extractor.GetTrackFormat("video/");
            var audioTrack = extractor.GetTrackFormat("audio/");

            using var muxer = new MediaMuxer(Path.Combine(Android.App.Application.Context.CacheDir.AbsolutePath, "testVideo.mp4"), MuxerOutputType.Mpeg4);
            muxer.AddTrack(videoTrack);
            muxer.AddTrack(audioTrack);
        }

        /// <summary>
        /// Reads the source's first video and audio tracks and derives target values. Frame rate is
        /// capped at 30 and channel count at 2, so a 60 fps stereo source gives 30 fps and 2
        /// channels, and a 24 fps mono one keeps 24 and 1. Size goes through MediaSize.FitOnWidth
        /// with 1920.
        /// </summary>
        private static async Task<ExportSettings> GetExportSettingsAsync(Context context, Android.Net.Uri uri, bool canUseHevc)
        {
            using var extractor = new MediaExtractor();
            await extractor.SetDataSourceAsync(context.ContentResolver.OpenFileDescriptor(uri, "r")?.FileDescriptor);

            var videoTrack = extractor.GetTrackFormat("video/");
            var audioTrack = extractor.GetTrackFormat("audio/");

            var (visualQuality, visualWidth, visualHeight, colorStandard, colorRange, colorFormat, transfer) = GetVideoData(videoTrack);
            var (audioRate, audioCount) = GetAudioData(audioTrack);

            // https://support.google.com/photos/answer/6219150?hl=en-GB
            var frameRate = System.Math.Min(visualQuality, 30);
            var audioChannelCount = System.Math.Min(audioCount, 2);

            var videoSize = new MediaSize(visualWidth, visualHeight).FitOnWidth(1920);
            var (videoBitrate, audioBitrate) = GetExportBitrates(canUseHevc, videoSize);

            return new ExportSettings
            {
                VideoBitrate = videoBitrate,
                AudioBitrate = audioBitrate,

                VideoWidth = videoSize.Width,
                VideoHeight = videoSize.Height,
                VideoFrameRate = frameRate,

                AudioSampleRate = audioRate,
                AudioChannelCount = audioChannelCount,

                SourceVideoTrack = videoTrack!,
                SourceAudioTrack = audioTrack!,

                VideoStandard = colorStandard,
                VideoRange = colorRange,
                VideoFormat = colorFormat,
                VideoTransfer = transfer,
            };
        }

        /// <summary>
        /// Falls back to 48000 Hz and 2 channels when there is no audio track or reading it throws.
        /// </summary>
        private static (int AudioRate, int AudioChannelCount) GetAudioData(MediaFormat? audioTrack)
        {
            try
            {
                var audioRate = audioTrack?.GetInteger(MediaFormat.KeySampleRate) ?? 48000;
                var audioChannelCount = audioTrack?.GetInteger(MediaFormat.KeyChannelCount) ?? 2;
                return (AudioRate: audioRate, AudioChannelCount: audioChannelCount);
            }
            catch
            {
                return (AudioRate: 48000, AudioChannelCount: 2);
            }
        }

        /// <summary>
        /// Missing values fall back to 30 fps and 1920x1080. The color fields tell cases apart for
        /// the failure logs: -1 when there is no video track, -2 below API 24 where the color keys
        /// are not read, and -3 when reading throws.
        /// </summary>
        private static (int VisualQuality, int VisualWidth, int VisualHeight, int ColorStandard, int ColorRange, string? ColorFormat, int ColorTransfer) GetVideoData(MediaFormat? videoTrack)
        {
            try
            {
                var visualQuality = videoTrack?.GetInteger(MediaFormat.KeyFrameRate) ?? 30;
                var visualWidth = videoTrack?.GetInteger(MediaFormat.KeyWidth) ?? 1920;
                var visualHeight = videoTrack?.GetInteger(MediaFormat.KeyHeight) ?? 1080;

                if ((int)Build.VERSION.SdkInt >= 24)
                {
                    var colorStandard = videoTrack?.GetInteger(MediaFormat.KeyColorStandard) ?? -1;
                    var colorRange = videoTrack?.GetInteger(MediaFormat.KeyColorRange) ?? -1;
                    var colorFormat = videoTrack?.GetString(MediaFormat.KeyColorFormat);
                    var colorTransfer = videoTrack?.GetInteger(MediaFormat.KeyColorTransfer) ?? -1;
                    return (VisualQuality: visualQuality, VisualWidth: visualWidth, VisualHeight: visualHeight,
                        ColorStandard: colorStandard, ColorRange: colorRange, ColorFormat: colorFormat, ColorTransfer: colorTransfer);
                }
                else
                    return (VisualQuality: visualQuality, VisualWidth: visualWidth, VisualHeight: visualHeight,
                        ColorStandard: -2, ColorRange: -2, ColorFormat: null, ColorTransfer: -2);
            }
            catch
            {
                return (VisualQuality: 30, VisualWidth: 1920, VisualHeight: 1080, ColorStandard: -3, ColorRange: -3, ColorFormat: null, ColorTransfer: -3);
            }
        }

        /// <summary>
        /// mediaSize does not enter the result. Video is 6 * 1024 * 1024 = 6,291,456 for HEVC or 9
        /// * 1024 * 1024 = 9,437,184 for AVC, and audio is 65,536.
        /// </summary>
        private static (int videoBitrate, int audioBitrate) GetExportBitrates(bool canUseHevc, MediaSize mediaSize)
        {
            var videoMegaBytes = canUseHevc ? 6 : 9;
            var videoBitrate = (int)(videoMegaBytes * 1024f * 1024);
            var audioBitrate = 64 * 1024;
            return (videoBitrate, audioBitrate);
        }

        /// <summary>
        /// Returns the first track whose MIME type starts with the prefix, such as "video/" or
        /// "audio/", or null if no track matches. It overloads the extractor's own
        /// GetTrackFormat(int) by taking a string.
        /// </summary>
        private static MediaFormat? GetTrackFormat(this MediaExtractor extractor, string type)
        {
            var tracks = extractor.TrackCount;

            for (int i = 0; i < tracks; i++)
            {
                var trackFormat = extractor.GetTrackFormat(i);
                if (trackFormat.GetString(MediaFormat.KeyMime)?.StartsWith(type) ?? false)
                    return trackFormat;
            }

            return null;
        }

        /// <summary>
        /// Check if the device can encode HEVC/H.265 video. Note that the device may contain an encoder, 
        /// but might not be able to encode video larger than their decode resolution
        /// </summary>
        /// <returns>the kind of HEVC encoder available, or No if there is none</returns>
        public static EncoderCapabitily CanEncodeUsingHevc()
        {
            try
            {
                // Below API 21 the code goes straight to No without querying MediaCodecList.
                if ((int) Build.VERSION.SdkInt < 21)
                    return EncoderCapabitily.No;

                var hevcMime = "video/hevc".ToLower();

                var codecList = new MediaCodecList(MediaCodecListKind.AllCodecs);
                var allCodecs = codecList.GetCodecInfos();

                if (allCodecs == null)
                    return EncoderCapabitily.No;

                var encoders = allCodecs.Where(c => IsEncoder(c, hevcMime)).ToList();

                // IsHardwareAccelerated and IsSoftwareOnly exist only from API 29, so older
                // devices can report only YesSomehow or No.
                if ((int) Build.VERSION.SdkInt < 29) //Codec statuses are available only on API 29+
                {
                    return encoders.Any() ? EncoderCapabitily.YesSomehow : EncoderCapabitily.No;
                }
                else if (encoders.Any(c => c.IsHardwareAccelerated))
                {
                    return EncoderCapabitily.Hardware;
                }
                else if (encoders.Any(c => c.IsSoftwareOnly))
                {
                    return EncoderCapabitily.Software;
                }
                else if (encoders.Any())
                {
                    return EncoderCapabitily.YesSomehow;
                }
                else
                {
                    return EncoderCapabitily.No;
                }
            }
            catch 
            {
                return EncoderCapabitily.No;
            }
        }

        /// <summary>
        /// True only for an encoder whose supported types include mime. Each type is lowercased
        /// before comparing, so the mime argument must already be lowercase.
        /// </summary>
        private static bool IsEncoder(MediaCodecInfo? c, string mime)
        {
            if (c == null || !c.IsEncoder)
                return false;

            var types = c.GetSupportedTypes();

            if (types == null)
                return false;

            return types.Any(m => m?.ToLower() == mime);
        }

        /// <summary>
        /// Maps LiTr callbacks onto the TaskCompletionSource. The request id arguments are ignored
        /// because each listener serves a single request.
        /// </summary>
        private class TransformListener : Java.Lang.Object, ITransformationListener
        {
            private TaskCompletionSource<bool>? _tcs;
            private Action<float>? _progressCallback;
            private CancellationTokenRegistration _cancellationRegistration;

            public TransformListener(TaskCompletionSource<bool> tcs, Action<float>? progressCallback, CancellationTokenRegistration cancellationRegistration)
            {
                _tcs = tcs;
                _progressCallback = progressCallback;
                _cancellationRegistration = cancellationRegistration;
            }

            public void OnCancelled(string p0, System.Collections.Generic.IList<Com.Solrolin.Android.Litr.Analytics.TrackTransformationInfo>? p1)
            {
                // Each terminal callback first drops the token registration so a later
                // cancellation no longer calls transformer.Cancel, then uses Try* so a repeated
                // completion does not throw.
                _cancellationRegistration.Unregister();
                _tcs!.TrySetResult(false);
            }

            public void OnCompleted(string p0, System.Collections.Generic.IList<Com.Solrolin.Android.Litr.Analytics.TrackTransformationInfo>? p1)
            {
                _cancellationRegistration.Unregister();
                _tcs!.TrySetResult(true);
            }

            public void OnError(string p0, Throwable? p1, System.Collections.Generic.IList<Com.Solrolin.Android.Litr.Analytics.TrackTransformationInfo>? p2)
            {
                _cancellationRegistration.Unregister();
                _tcs!.TrySetException(p1!);
            }

            public void OnProgress(string p0, float p1)
            {
                _progressCallback?.Invoke(p1);
            }

            public void OnStarted(string p0)
            {
                // Reports 0 at start so the caller's progress resets before the first OnProgress
                // value arrives.
                _progressCallback?.Invoke(0);
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    _tcs = null;
                    _progressCallback = null;
                }

                base.Dispose(disposing);
            }
        }
    }
}
