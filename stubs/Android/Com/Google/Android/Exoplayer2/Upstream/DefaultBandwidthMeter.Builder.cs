// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.Upstream.DefaultBandwidthMeter.Builder.
using Android.Content;

namespace Com.Google.Android.Exoplayer2.Upstream;

public sealed partial class DefaultBandwidthMeter
{
    public sealed class Builder : Java.Lang.Object
    {
        public Builder(Context context)
        {
        }

        /// <summary>
        /// Discards the value; ExoPlayer starts estimating from it.
        /// </summary>
        public Builder SetInitialBitrateEstimate(long initialBitrateEstimate) => this;

        public DefaultBandwidthMeter Build() => new DefaultBandwidthMeter();
    }
}
