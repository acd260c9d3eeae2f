/*
 * Factory contract producing an IInterstitialLoader from loader settings.
 */
namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IPlatformInterstitialAdsService
    {
        IInterstitialLoader CreateLoader(InterstitialLoaderSettings settings);
    }
}
