using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;

namespace RenvaRex.Core.Utilities.Marketing
{
    /// <summary>
    /// Creates the loaders of the screens' ad units on the platform loader. VIP members get no
    /// ads (their membership is ad-free), so their loaders never request any.
    /// </summary>
    public class AdsLoaderFactory : IAdsLoaderFactory
    {
        private readonly IPlatformAdsLoader _platformAdsLoader;
        private readonly IMembershipLevelService _membershipLevelService;
        private readonly ILog _log;

        public AdsLoaderFactory(IPlatformAdsLoader platformAdsLoader, IMembershipLevelService membershipLevelService, ILog log)
        {
            _platformAdsLoader = platformAdsLoader;
            _membershipLevelService = membershipLevelService;
            _log = log;
        }

        public IAdsLoader Create(AdLoaderSettings adLoaderSettings) =>
            new AdsLoader(adLoaderSettings, _platformAdsLoader, () => !_membershipLevelService.IsEnabled(MembershipType.VIP), _log);

        public void Return(IAdsLoader adsLoader)
        {
            adsLoader?.Dispose();
        }
    }
}
