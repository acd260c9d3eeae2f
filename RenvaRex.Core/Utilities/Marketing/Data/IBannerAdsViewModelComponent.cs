/*
 * Exposes a read-only AdBannerSize value through a single getter-only property.
 */
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Utilities.Marketing.Data;

namespace RenvaRex.Core.Utilities.Marketing.Data;

public interface IBannerAdsViewModelComponent
{
    AdBannerSize AdBannerSize { get; }
}
