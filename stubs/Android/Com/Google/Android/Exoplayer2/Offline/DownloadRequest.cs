// Stand-in for ExoPlayer (no Android workload here): Com.Google.Android.Exoplayer2.Offline.DownloadRequest; nothing is downloaded for offline play here.

namespace Com.Google.Android.Exoplayer2.Offline;

public sealed class DownloadRequest : Java.Lang.Object
{
}
