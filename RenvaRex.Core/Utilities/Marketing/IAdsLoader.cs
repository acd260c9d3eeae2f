/*
 * Loads ads for an ad unit through Preload and GetAd, whose callback receives an Ad and a
 * CancellationToken. ReturnAd takes an ad back and DiscardPreloadedAds drops preloaded ones. It
 * also reports whether ads can load for the user.
 */
using System;
using System.Threading;
using RenvaRex.Core.Models.Marketing;

namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IAdsLoader : IDisposable
    {
        string CurrentAdUnit { get; }
        bool CanLoadAdsForUser { get; }

        void Preload();
        void GetAd(CancellationToken cancellationToken, Action<Ad, CancellationToken> Callback);
        void ReturnAd(Ad ad);
        void DiscardPreloadedAds();
    }
}
