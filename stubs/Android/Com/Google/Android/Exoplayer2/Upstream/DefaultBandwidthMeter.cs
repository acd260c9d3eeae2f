// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.Upstream.DefaultBandwidthMeter; nothing is measured here.

namespace Com.Google.Android.Exoplayer2.Upstream;

public sealed partial class DefaultBandwidthMeter : Java.Lang.Object, IBandwidthMeter
{
    DefaultBandwidthMeter()
    {
    }
}
