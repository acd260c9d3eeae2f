// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.Trackselection.TrackSelectionArray.

namespace Com.Google.Android.Exoplayer2.Trackselection;

public sealed class TrackSelectionArray : Java.Lang.Object
{
}
