// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.Timeline.

namespace Com.Google.Android.Exoplayer2;

public abstract class Timeline : Java.Lang.Object
{
}
