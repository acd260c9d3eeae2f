using RenvaRex.Core.Utilities.Imaging;
using RenvaRex.Core.Utilities.Marketing.Data;

namespace RenvaRex.Core.Models.Marketing;

/// <summary>
/// What one ad request asks the platform SDK for: the ad unit, which ad formats, banner sizes and
/// custom targeting.
/// </summary>
public class AdLoaderRequestSettings
{
    public string AdUnit { get; set; }
    public bool ShouldRequestBannerAds { get; set; }
    public bool ShouldRequestUnifiedNativeAds { get; set; }
    public bool ShouldRequestCustomNativeAds { get; set; }
    public IList<string> CustomNativeAdsTemplateIds { get; set; }
    public AdBannerSize BannerAdsIdealSize { get; set; }
    public MediaSize BannerAdsFixedSize { get; set; }
    public bool BannerAdsIncludeVideoSizes { get; set; }
    public IDictionary<string, string> CustomTargeting { get; set; } = new Dictionary<string, string>();
}
