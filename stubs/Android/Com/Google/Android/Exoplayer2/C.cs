// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.C, its constants and time unit conversions.

namespace Com.Google.Android.Exoplayer2;

public sealed class C : Java.Lang.Object
{
    public const long TimeUnset = long.MinValue + 1;

    public static long MsToUs(long timeMs) => timeMs == TimeUnset ? TimeUnset : timeMs * 1000;
}
