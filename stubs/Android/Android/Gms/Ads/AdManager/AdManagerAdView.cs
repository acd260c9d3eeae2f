// Stand-in for Google Mobile Ads (no Android workload here): Android.Gms.Ads.AdManager.AdManagerAdView, a banner view; ads are unavailable here, so it stays empty.
using Android.Content;
using Android.Views;

namespace Android.Gms.Ads.AdManager;

public sealed class AdManagerAdView : ViewGroup
{
    public AdManagerAdView(Context context)
        : base(context)
    {
    }

    public AdSize AdSize { get; set; }

    public ResponseInfo ResponseInfo { get; }

    public VideoController VideoController { get; }
}
