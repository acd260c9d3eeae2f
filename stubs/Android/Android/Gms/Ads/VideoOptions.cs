// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.VideoOptions.

namespace Android.Gms.Ads;

public sealed partial class VideoOptions : Java.Lang.Object
{
    VideoOptions()
    {
    }
}
