// Stand-in for Mono.Android (no Android workload here): Android.Media.MediaCodec.BufferInfo.

namespace Android.Media;

public sealed partial class MediaCodec
{
    public sealed class BufferInfo : Java.Lang.Object
    {
    }
}
