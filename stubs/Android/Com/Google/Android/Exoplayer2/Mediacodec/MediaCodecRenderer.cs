// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.Mediacodec.MediaCodecRenderer; no decoder runs here.

namespace Com.Google.Android.Exoplayer2.Mediacodec;

public abstract partial class MediaCodecRenderer : Java.Lang.Object
{
}
