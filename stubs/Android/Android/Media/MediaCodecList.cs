// Stand-in for Mono.Android (no Android workload here): Android.Media.MediaCodecList; this machine has no media codecs.
namespace Android.Media;

public sealed class MediaCodecList : Java.Lang.Object
{
    public MediaCodecList(MediaCodecListKind kind)
    {
    }

    public MediaCodecInfo[] GetCodecInfos() => System.Array.Empty<MediaCodecInfo>();
}
