// Stand-in for Mono.Android (no Android workload here): Android.Media.MediaMetadataRetriever; no media is decoded here, so no metadata or frame is found.
using Android.Content;

namespace Android.Media;

public class MediaMetadataRetriever : Java.Lang.Object
{
    public void SetDataSource(Context context, Android.Net.Uri uri)
    {
    }

    public string ExtractMetadata(MetadataKey keyCode) => null;

    public Android.Graphics.Bitmap GetFrameAtTime(long timeUs) => null;

    public void Release()
    {
    }
}
