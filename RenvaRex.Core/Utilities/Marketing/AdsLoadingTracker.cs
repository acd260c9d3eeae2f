/*
 * Each loader or interstitial callback becomes one readable line through the private Write helper,
 * so every message shares one tag. Only ExceptionOnRequest skips that helper and hands the
 * exception itself to the log. Each formatter reads its argument with null-conditional access, so
 * a null settings object, ad or size still yields a line: string interpolation prints the missing
 * values as empty text instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Marketing.Data;

namespace RenvaRex.Core.Utilities.Marketing
{
    /// <summary>
    /// Writes each stage of ad loading and of interstitial display to the app's log, as platform log
    /// lines under the "Ads" tag; failures to request go to the log as exceptions.
    /// </summary>
    public class AdsLoadingTracker : IAdsLoaderLogger
    {
        /// <summary>
        /// Used for every line Write emits, so changing it moves all of these messages under
        /// another tag at once.
        /// </summary>
        private const string Tag = "Ads";

        private readonly ILog _log;

        public AdsLoadingTracker(ILog log)
        {
            _log = log;
        }

        public void AdsDiscarded() => Write("ads discarded");

        public void RequestPreloadAd() => Write("preload requested");

        /// <summary>
        /// Skips Write so that the log receives the exception object rather than a formatted
        /// string.
        /// </summary>
        public void ExceptionOnRequest(Exception ex) => _log.Exception(ex);

        /// <summary>
        /// The three flags show which ad formats the request asks for; with null settings the line
        /// still prints, with blanks after each label.
        /// </summary>
        public void AdRequestStarted(AdLoaderRequestSettings requestSettings)
            => Write($"request started: unit {requestSettings?.AdUnit}, banner {requestSettings?.ShouldRequestBannerAds}, native {requestSettings?.ShouldRequestUnifiedNativeAds}, custom {requestSettings?.ShouldRequestCustomNativeAds}");

        /// <summary>
        /// A null unit list falls back to an empty array because string.Join throws on a null
        /// collection.
        /// </summary>
        public void SetSettings(AdLoaderSettings adLoaderSettings)
            => Write($"settings: units {string.Join(", ", adLoaderSettings?.AdUnits ?? Array.Empty<string>())}");

        public void AdReceived(Ad ad) => Write($"ad received: {ad?.AdType} from {ad?.AdUnit} ({ad?.ResponseId})");

        /// <summary>
        /// Prints only the three flags passed in: whether current loads were aborted, whether the
        /// loader was disposed, and whether the ad was a video.
        /// </summary>
        public void AdReceivedButDisposed(bool currentLoadsAborted, bool disposed, bool video)
            => Write($"ad received but dropped: loads aborted {currentLoadsAborted}, disposed {disposed}, video {video}");

        public void AdSentToView() => Write("ad sent to view");

        public void OnFailToReceiveAd(AdLoaderError errorType, string error) => Write($"no ad: {errorType} {error}");

        public void LoadingCompleted(int retryCount) => Write($"loading completed after {retryCount} retries");

        /// <summary>
        /// Each size prints as width x height, so (320, 50) becomes 320x50, and a null sequence
        /// prints no sizes. The ideal size appears as a width and a min-max height band, for
        /// example "ideal width 360, height 50-250".
        /// </summary>
        public void LogRequestSizes(IEnumerable<(int width, int height)> sizes, AdBannerSize idealSize)
            => Write($"requested sizes {string.Join(", ", (sizes ?? Enumerable.Empty<(int, int)>()).Select(s => $"{s.Item1}x{s.Item2}"))}; ideal width {idealSize?.IdealWidth}, height {idealSize?.MinHeight}-{idealSize?.MaxHeight}");

        public void AdSentToViewPriority() => Write("ad sent to view first");

        public void AdReturnedToQueue() => Write("ad returned to queue");

        /// <summary>
        /// Only the fact that the settings were set is written, not any of their values.
        /// </summary>
        public void SetSettings(InterstitialSettings settings) => Write("interstitial settings set");

        public void AlreadyDisplayedFor(string entityId) => Write($"interstitial already shown for {entityId}");

        public void DisplayingInterstitialAdFor(string entityId) => Write($"showing interstitial for {entityId}");

        public void AbortingDueToTimeout() => Write("interstitial aborted: timeout");

        /// <summary>
        /// All formatted messages pass through here and are tagged with Tag.
        /// </summary>
        private void Write(string message) => _log.NativeInfo(Tag, message);
    }
}
