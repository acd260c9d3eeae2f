// Stand-in for Mono.Android (no Android workload here): Android.Media.MediaExtractor; no media is decoded here, so a readable source has no tracks.
using Java.IO;

namespace Android.Media;

public class MediaExtractor : Java.Lang.Object
{
    public int TrackCount => 0;

    public Task SetDataSourceAsync(FileDescriptor fd)
    {
        if (fd == null)
            throw new Java.Lang.IllegalArgumentException("fd is null");
        return Task.CompletedTask;
    }

    public MediaFormat GetTrackFormat(int index) => throw new Java.Lang.IllegalArgumentException("no track " + index);

    public void Release()
    {
    }
}
