// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.IMediaContent, the main image or video of a native ad.
using Android.Graphics.Drawables;

namespace Android.Gms.Ads;

public interface IMediaContent
{
    bool HasVideoContent { get; }

    VideoController VideoController { get; }

    Drawable MainImage { get; }

    float AspectRatio { get; }
}
