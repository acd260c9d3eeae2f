// Stand-in for Mono.Android (no Android workload here): Android.Media.MediaCodec.

namespace Android.Media;

public sealed partial class MediaCodec : Java.Lang.Object
{
}
