// Stand-in for Mono.Android (no Android workload here): Android.Media.MuxerOutputType.
namespace Android.Media;

public enum MuxerOutputType
{
    Mpeg4 = 0,
}
