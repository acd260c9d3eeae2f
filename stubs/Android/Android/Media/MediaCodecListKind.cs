// Stand-in for Mono.Android (no Android workload here): Android.Media.MediaCodecListKind.
namespace Android.Media;

public enum MediaCodecListKind
{
    RegularCodecs = 0,
    AllCodecs = 1,
}
