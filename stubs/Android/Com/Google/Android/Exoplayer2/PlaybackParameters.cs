// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.PlaybackParameters.

namespace Com.Google.Android.Exoplayer2;

public sealed class PlaybackParameters : Java.Lang.Object
{
}
