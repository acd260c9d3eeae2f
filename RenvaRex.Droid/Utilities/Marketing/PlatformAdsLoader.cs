/*
 * Builds and runs one Google Ad Manager load from the given settings and delivers each ad through
 * the caller's callbacks. LoadAds stores the settings and callbacks in fields, builds a request
 * with custom targeting and an AdLoader for whichever banner, custom-format and unified native
 * formats are enabled, then starts the load. A nested listener, one per load, wraps each loaded
 * SDK object in an Ad model and reports failures. After every callback it schedules a main-thread
 * check that signals completion and disposes the loader once it has stopped loading. Banner sizes
 * come from a fixed size, from candidates filtered against an ideal size, or from two defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Ads;
using Android.Gms.Ads.AdManager;
using Android.Gms.Ads.Formats;
using Android.Gms.Ads.NativeAd;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Utilities.Imaging;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.Marketing.Data;
using Application = Android.App.Application;

namespace RenvaRex.Droid.Utilities.Marketing
{
    public class PlatformAdsLoader : IPlatformAdsLoader
    {
        private IAdsLoaderLogger _logger;
        /// <summary>
        /// Bound to the main looper so the completion check runs on the UI thread.
        /// </summary>
        private Android.OS.Handler _handler;
        private AdLoaderRequestSettings _adLoaderSettings;
        /// <summary>
        /// These callbacks are overwritten by each LoadAds call and read by the nested listener.
        /// </summary>
        private Action<Ad> _onAdReceived;
        private Action<AdLoaderError, string> _onFailToReceiveAd;
        private Action _onFinishedLoading;
        /// <summary>
        /// Loader for the load in progress; set in LoadAds and cleared once loading has finished.
        /// </summary>
        private AdLoader _loader;

        /// <summary>
        /// Fixed candidate banner sizes, each kept only if it passes IsSizeValid against the ideal
        /// size.
        /// </summary>
        private List<AdSize> _adSizes = new List<AdSize>
        {
            AdSize.WideSkyscraper,
            new AdSize(300, 50),
            new AdSize(300, 75),
            new AdSize(300, 100),
            AdSize.MediumRectangle,
            new AdSize(300, 600),
            AdSize.Banner,
            new AdSize(320, 100),
            new AdSize(320, 480),
            new AdSize(336, 280),
            AdSize.FullBanner,
            new AdSize(480, 320),
            AdSize.Leaderboard,
            new AdSize(728, 1024),
            new AdSize(970, 90),
            new AdSize(1024, 768),
        };

        public PlatformAdsLoader(IAdsLoaderLogger logger)
        {
            _handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);
            _logger = logger;
        }

        public void LoadAds(AdLoaderRequestSettings adLoaderSettings, Action<Ad> onAdReceived, Action<AdLoaderError, string> onFailToReceiveAd, Action onFinishedLoading)
        {
            _adLoaderSettings = adLoaderSettings;
            _onAdReceived = onAdReceived;
            _onFailToReceiveAd = onFailToReceiveAd;
            _onFinishedLoading = onFinishedLoading;
            // The settings must be stored first, because building the request and the loader reads
            // them.
            LoadAds();
        }

        private void CheckLoadingFinished()
        {
            // Queued on the main thread. While the loader still reports IsLoading nothing happens.
            // Once it stops, the finished callback runs and the loader is disposed and set to
            // null, so any later queued checks find no loader and do nothing.
            _handler.Post(() =>
            {
                if (_loader?.IsLoading == false)
                {
                    _onFinishedLoading?.Invoke();
                    _loader?.Dispose();
                    _loader = null;
                }
            });
        }
        
        private void LoadAds()
        {
            var request = GetAdRequest();
            var loader = GetAdLoader();
            _loader = loader;
            loader.LoadAd(request);
        }

        private AdLoader GetAdLoader()
        {
            // A new listener is created for each loader, so the ad it remembers belongs to this
            // load only.
            var listener = new AdsLoaderListener(this);
            
            var builder = new AdLoader.Builder(Application.Context, _adLoaderSettings.AdUnit);

            if (_adLoaderSettings.ShouldRequestBannerAds)
            {
                var sizes = ValidBannerSizes();

                _logger.LogRequestSizes(sizes.Select(c => (c.Width, c.Height)), _adLoaderSettings.BannerAdsIdealSize);
                
                builder = builder.ForAdManagerAdView(listener, sizes);
            }

            if (_adLoaderSettings.ShouldRequestCustomNativeAds &&
                _adLoaderSettings.CustomNativeAdsTemplateIds?.Any() == true)
            {
                // Only the first template id is registered, and the shared CustomAdClickListener
                // receives the custom clicks.
                builder = builder.ForCustomFormatAd(_adLoaderSettings.CustomNativeAdsTemplateIds.FirstOrDefault(), 
                    listener, CustomAdClickListener.Instance);
            }

            if (_adLoaderSettings.ShouldRequestUnifiedNativeAds)
            {
                builder = builder.ForNativeAd(listener);
            }

            return builder
                .WithNativeAdOptions(GetOptions())
                .WithAdListener(listener)
                .Build();
        }

        public class AdsLoaderListener : AdListener,
            INativeCustomFormatAdOnCustomFormatAdLoadedListener,
            IOnAdManagerAdViewLoadedListener,
            NativeAd.IOnNativeAdLoadedListener
        {
            private readonly PlatformAdsLoader _adsLoader;
            private Ad _ad;

            public AdsLoaderListener(PlatformAdsLoader adsLoader)
            {
                _adsLoader = adsLoader;
            }

            public override void OnAdFailedToLoad(LoadAdError p0)
            {
                // Only the no-fill code is told apart. Every other failure is reported as Other,
                // with the SDK message passed through.
                var error = p0.Code == AdRequest.ErrorCodeNoFill
                    ? AdLoaderError.NoMoreAds
                    : AdLoaderError.Other;
                _adsLoader._onFailToReceiveAd?.Invoke(error, p0.Message);
                _adsLoader.CheckLoadingFinished();
            }

            public void OnNativeAdLoaded(NativeAd ad)
            {
                // Unified ads use the SDK response id when there is one, otherwise a random one.
                _adsLoader._onAdReceived(_ad = new Ad<NativeAd>(ad)
                {
                    AdUnit = _adsLoader._adLoaderSettings.AdUnit,
                    ResponseId = ad.ResponseInfo?.ResponseId ?? Guid.NewGuid().ToString(),
                    IsVideo = ad?.MediaContent?.HasVideoContent ?? false,
                    AdType = AdType.Unified
                });
                _adsLoader.CheckLoadingFinished();
            }

            public void OnCustomFormatAdLoaded(INativeCustomFormatAd ad)
            {
                // Custom ads always get a random response id, and IsVideo is read from the ad's
                // MediaType text asset.
                _adsLoader._onAdReceived(_ad = new Ad<INativeCustomFormatAd>(ad)
                {
                    AdUnit = _adsLoader._adLoaderSettings.AdUnit,
                    ResponseId = Guid.NewGuid().ToString(),
                    IsVideo = ad?.GetText("MediaType") == MediaTypes.Video.ToString(),
                    AdType = AdType.Custom
                });
                _adsLoader.CheckLoadingFinished();
            }

            public void OnAdManagerAdViewLoaded(AdManagerAdView bannerView)
            {
                var onAdReceived = _adsLoader._onAdReceived;
                if (onAdReceived != null)
                {
                    // RequestedWidth records the ideal width that was asked for, or 0 when there
                    // is none, next to the size actually served.
                    onAdReceived(_ad = new Ad<AdManagerAdView>(bannerView)
                    {
                        AdUnit = _adsLoader._adLoaderSettings.AdUnit,
                        ResponseId = bannerView.ResponseInfo?.ResponseId ?? Guid.NewGuid().ToString(),
                        IsVideo = bannerView?.VideoController?.HasVideoContent ?? false,
                        AdType = AdType.Banner,
                        Sizes = new AdSizes
                        {
                            IdealHeight = bannerView.AdSize.Height,
                            IdealWidth = bannerView.AdSize.Width,
                            RequestedWidth = _adsLoader._adLoaderSettings.BannerAdsIdealSize?.IdealWidth ?? 0
                        }
                    });
                }
                
                _adsLoader.CheckLoadingFinished();
            }

            /// <summary>
            /// Impressions go to the last ad this listener delivered.
            /// </summary>
            public override void OnAdImpression()
            {
                _ad?.TriggerImpressionRecorded();
            }
        }

        /// <summary>
        /// Rejects candidates wider than the ideal width, candidates that would need scaling up by
        /// more than 1.4 to fill it, and candidates whose height after that scaling falls outside
        /// MinHeight to MaxHeight. For example, with an ideal width of 320, a 320x50 candidate has
        /// a scale of 1 and a height of 50, and is kept only if 50 is in range; a 336-wide
        /// candidate is rejected outright.
        /// </summary>
        private bool IsSizeValid(AdBannerSize idealSize, AdSize size)
        {
            var requestedWidth = idealSize.IdealWidth;
            if (size.Width > idealSize.IdealWidth)
            {
                return false;
            }

            var scaleByWidth = (requestedWidth ?? 0) / size.Width;
            if (scaleByWidth > 1.4f)
            {
                return false;
            }

            var scaledHeight = size.Height * scaleByWidth;
            if (scaledHeight >= idealSize.MinHeight && scaledHeight <= idealSize.MaxHeight)
            {
                return true;
            }

            return false;
        }
        private IEnumerable<AdSize> ProduceSizes(AdBannerSize idealSize, bool includeVideoSize)
        {
            // The anchored adaptive size for the ideal width comes first, and is included only if
            // it passes the same check.
            var adaptiveSize = AdSize.GetCurrentOrientationAnchoredAdaptiveBannerAdSize(Application.Context,
                (int) idealSize.IdealWidth.GetValueOrDefault());
            if (IsSizeValid(idealSize, adaptiveSize))
            {
                yield return adaptiveSize;
            }

            // Video sizes are added without the width check.
            if (includeVideoSize)
            {
                yield return new AdSize(400, 300);

                yield return new AdSize(640, 480);
            }

            foreach (var adaptiveSizeCandidate in _adSizes.Where(size => IsSizeValid(idealSize, size)))
            {
                yield return adaptiveSizeCandidate;
            }
        }

        /// <summary>
        /// Reads the current settings, so it only gives meaningful sizes after LoadAds has stored
        /// them.
        /// </summary>
        public AdSize[] ValidBannerSizes()
        {
            var idealSize = _adLoaderSettings.BannerAdsIdealSize;
            // A positive fixed width wins and requests exactly that size. Otherwise a positive
            // ideal width produces the filtered list, and with neither, the standard banner and
            // full banner are used.
            if (_adLoaderSettings.BannerAdsFixedSize is MediaSize fixedSize && fixedSize.Width > 0)
            {
                return new[] { new AdSize(fixedSize.Width, fixedSize.Height) };
            }
            if (idealSize is object && idealSize.IdealWidth > 0)
            {
                // The filtered list can be empty if no candidate fits the ideal size.
                var sizes = ProduceSizes(idealSize, _adLoaderSettings.BannerAdsIncludeVideoSizes);
                return sizes.ToArray();
            }
            
            return new[]
            {
                AdSize.Banner,
                AdSize.FullBanner,
            };
        }

        private NativeAdOptions GetOptions()
        {
            // Video in native ads starts muted and uses custom controls instead of expanding on
            // click.
            var builder = new VideoOptions.Builder();
            var videoOptions = builder.SetStartMuted(true)
                .SetClickToExpandRequested(false)
                .SetCustomControlsRequested(true)
                .Build();
            var options = new NativeAdOptions.Builder()
                .SetVideoOptions(videoOptions)
                .SetAdChoicesPlacement(1)
                .Build();
            return options;
        }

        private AdRequest GetAdRequest()
        {
            var builder = new AdManagerAdRequest.Builder();

            foreach (var targetValues in _adLoaderSettings.CustomTargeting)
            {
                builder.AddCustomTargeting(targetValues.Key, targetValues.Value);
            }

            // The HTTP timeout is 10,000 ms, which is ten seconds.
            return builder
                .SetHttpTimeoutMillis(10000)
                .Build();
        }

        private AdRequest.Builder AddTestDevices(
            AdRequest.Builder adRequestBuilder)
        {
            return adRequestBuilder;
        }
    }
}
