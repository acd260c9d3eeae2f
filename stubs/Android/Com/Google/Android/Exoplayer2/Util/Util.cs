// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.Util.Util, its media time helpers.

namespace Com.Google.Android.Exoplayer2.Util;

public sealed class Util : Java.Lang.Object
{
    /// <summary>The playout time of a media duration at a playback speed.</summary>
    public static long GetPlayoutDurationForMediaDuration(long mediaDuration, float playbackSpeed)
        => playbackSpeed == 1f ? mediaDuration : (long)Math.Round(mediaDuration / (double)playbackSpeed);
}
