// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.Mediacodec.MediaCodecRenderer.DecoderInitializationException.

namespace Com.Google.Android.Exoplayer2.Mediacodec;

public abstract partial class MediaCodecRenderer
{
    public class DecoderInitializationException : Java.Lang.Exception
    {
        /// <summary>
        /// Takes only a message; ExoPlayer's takes the media format and cause.
        /// </summary>
        public DecoderInitializationException(string message)
            : base(message)
        {
        }
    }
}
