// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.AdSize, a banner size in dp.
using Android.Content;

namespace Android.Gms.Ads;

public sealed class AdSize : Java.Lang.Object
{
    public static readonly AdSize Banner = new AdSize(320, 50);
    public static readonly AdSize FullBanner = new AdSize(468, 60);
    public static readonly AdSize Leaderboard = new AdSize(728, 90);
    public static readonly AdSize MediumRectangle = new AdSize(300, 250);
    public static readonly AdSize WideSkyscraper = new AdSize(160, 600);

    public AdSize(int width, int height)
    {
        Width = width;
        Height = height;
    }

    public int Width { get; }

    public int Height { get; }

    /// <summary>An anchored adaptive banner of the given width; without a screen to measure, it is the standard 50 dp high.</summary>
    public static AdSize GetCurrentOrientationAnchoredAdaptiveBannerAdSize(Context context, int width) => new AdSize(width, 50);
}
