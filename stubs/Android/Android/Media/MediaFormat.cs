// Stand-in for Mono.Android (no Android workload here): Android.Media.MediaFormat, a media format's keys and values.

namespace Android.Media;

public sealed class MediaFormat : Java.Lang.Object
{
    public const string KeyBitRate = "bitrate";
    public const string KeyChannelCount = "channel-count";
    public const string KeyColorFormat = "color-format";
    public const string KeyColorRange = "color-range";
    public const string KeyColorStandard = "color-standard";
    public const string KeyColorTransfer = "color-transfer";
    public const string KeyFrameRate = "frame-rate";
    public const string KeyHeight = "height";
    public const string KeyIFrameInterval = "i-frame-interval";
    public const string KeyMime = "mime";
    public const string KeySampleRate = "sample-rate";
    public const string KeyWidth = "width";

    readonly Dictionary<string, object> _values = new();

    public MediaFormat()
    {
    }

    public static MediaFormat CreateVideoFormat(string mime, int width, int height)
    {
        var format = new MediaFormat();
        format.SetString(KeyMime, mime);
        format.SetInteger(KeyWidth, width);
        format.SetInteger(KeyHeight, height);
        return format;
    }

    public static MediaFormat CreateAudioFormat(string mime, int sampleRate, int channelCount)
    {
        var format = new MediaFormat();
        format.SetString(KeyMime, mime);
        format.SetInteger(KeySampleRate, sampleRate);
        format.SetInteger(KeyChannelCount, channelCount);
        return format;
    }

    public void SetInteger(string name, int value) => _values[name] = value;

    public void SetString(string name, string value) => _values[name] = value;

    /// <summary>
    /// A missing key or a value that is not an int gives 0 here, where Android throws.
    /// </summary>
    public int GetInteger(string name) => _values.TryGetValue(name, out var value) && value is int i ? i : 0;

    /// <summary>
    /// A value that is not a string gives null here, where Android throws.
    /// </summary>
    public string GetString(string name) => _values.TryGetValue(name, out var value) ? value as string : null;
}
