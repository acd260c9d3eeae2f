// Stand-in for Mono.Android (no Android workload here): Android.Media.MediaCodecInfo.
namespace Android.Media;

public sealed class MediaCodecInfo : Java.Lang.Object
{
    MediaCodecInfo()
    {
    }

    public bool IsEncoder { get; }

    public bool IsHardwareAccelerated { get; }

    public bool IsSoftwareOnly { get; }

    public string[] GetSupportedTypes() => System.Array.Empty<string>();
}
