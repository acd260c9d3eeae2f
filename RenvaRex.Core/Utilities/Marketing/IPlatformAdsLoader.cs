/*
 * LoadAds returns nothing and instead reports ads, failures (error plus string) and completion
 * through three separate delegates.
 */
using RenvaRex.Core.Models.Marketing;
using System;

namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IPlatformAdsLoader
    {
        void LoadAds(AdLoaderRequestSettings adLoaderSettings, Action<Ad> onAdReceived, Action<AdLoaderError, string> onFailToReceiveAd, Action onFinishedLoading);
    }
}
