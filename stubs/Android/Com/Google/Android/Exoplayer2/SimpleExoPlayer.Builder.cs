// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.SimpleExoPlayer.Builder.
using Android.Content;
using Com.Google.Android.Exoplayer2.Upstream;

namespace Com.Google.Android.Exoplayer2;

public partial class SimpleExoPlayer
{
    public sealed class Builder : Java.Lang.Object
    {
        public Builder(Context context)
        {
        }

        public Builder SetLoadControl(ILoadControl loadControl) => this;

        public Builder SetBandwidthMeter(IBandwidthMeter bandwidthMeter) => this;

        /// <summary>
        /// Ignores what was set; ExoPlayer's Build uses those settings.
        /// </summary>
        public SimpleExoPlayer Build() => new SimpleExoPlayer();
    }
}
