// Stand-in for Mono.Android (no Android workload here): Android.Media.MetadataKey, the MediaMetadataRetriever keys.
namespace Android.Media;

public enum MetadataKey
{
    Date = 5,
    Duration = 9,
    VideoWidth = 18,
    VideoHeight = 19,
    Location = 23,
    VideoRotation = 24,
}
