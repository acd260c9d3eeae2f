// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.Upstream.IBandwidthMeter.

namespace Com.Google.Android.Exoplayer2.Upstream;

public interface IBandwidthMeter
{
}
