// Stand-in for Mono.Android (no Android workload here): Android.Provider.MediaType, the media_type column's values.
namespace Android.Provider;

public enum MediaType
{
    None = 0,
    Image = 1,
    Audio = 2,
    Video = 3,
}
