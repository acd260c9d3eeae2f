// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.Player, the playback state constants.

namespace Com.Google.Android.Exoplayer2;

public static class Player
{
    public const int StateIdle = 1;
    public const int StateBuffering = 2;
    public const int StateReady = 3;
    public const int StateEnded = 4;
}
