// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.Source.TrackGroupArray.

namespace Com.Google.Android.Exoplayer2.Source;

public sealed class TrackGroupArray : Java.Lang.Object
{
}
