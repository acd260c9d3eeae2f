/*
 * Logging hooks across an ad loader's life: settings, preload and request starts, and received,
 * sent, returned or discarded ads. It also logs failures and exceptions, completion with a retry
 * count, request sizes, and interstitial display and timeout events.
 */
using System;
using System.Collections.Generic;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Utilities.Marketing.Data;

namespace RenvaRex.Core.Utilities.Marketing
{
    
    public interface IAdsLoaderLogger
    {
        void AdsDiscarded();

        void RequestPreloadAd();

        void ExceptionOnRequest(Exception ex);

        void AdRequestStarted(AdLoaderRequestSettings requestSettings);

        /// <summary>
        /// Overloaded: this one takes AdLoaderSettings, and the other takes InterstitialSettings.
        /// </summary>
        void SetSettings(AdLoaderSettings adLoaderSettings);

        void AdReceived(Ad ad);

        /// <summary>
        /// Takes flags for aborted current loads, for disposal, and for whether the ad is video.
        /// </summary>
        void AdReceivedButDisposed(bool currentLoadsAborted,
                                     bool disposed,
                                     bool video);

        void AdSentToView();

        void OnFailToReceiveAd(AdLoaderError errorType, string error);

        void LoadingCompleted(int retryCount);

        /// <summary>
        /// Logs the requested width-height pairs against one ideal AdBannerSize.
        /// </summary>
        void LogRequestSizes(IEnumerable<(int width, int height)> sizes, AdBannerSize idealSize);

        void AdSentToViewPriority();

        void AdReturnedToQueue();

        void SetSettings(InterstitialSettings settings);

        void AlreadyDisplayedFor(string entityId);

        void DisplayingInterstitialAdFor(string entityId);

        void AbortingDueToTimeout();
    }
}
