// Stand-in for Mono.Android (no Android workload here): Android.Media.MediaMuxer; nothing is written here.
namespace Android.Media;

public class MediaMuxer : Java.Lang.Object
{
    int _tracks;

    public MediaMuxer(string path, MuxerOutputType format)
    {
    }

    public int AddTrack(MediaFormat format)
    {
        if (format == null)
            throw new Java.Lang.IllegalArgumentException("format must not be null.");
        return _tracks++;
    }
}
