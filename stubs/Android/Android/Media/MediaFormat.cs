// Stand-in for Mono.Android (no Android workload here): Android.Media.MediaFormat.

namespace Android.Media;

public sealed class MediaFormat : Java.Lang.Object
{
}
