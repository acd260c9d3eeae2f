/*
 * Reports visibility and main-action clicks to the SDK for custom-format native ads only, and
 * leaves the rest to the shared base tracker.
 */
using System.Threading.Tasks;
using Android.Gms.Ads.NativeAd;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Marketing;
using RenvaRex.Core.Utilities.Marketing;

namespace RenvaRex.Droid.Utilities.Marketing
{
    public class PlatformAdsTracker : BasePlatformAdsTracker, IPlatformAdsTracker
    {
        public PlatformAdsTracker(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }

        public void EntityBecameVisible(IExternalAdTrackableEntity entity)
        {
            if (entity?.Ad?.AdType != AdType.Custom ||
                !(entity.Ad.PlatformAd is INativeCustomFormatAd ad))
            {
                return;
            }

            ad.RecordImpression();
        }

        /// <summary>
        /// Registers a one-shot callback for this ad on the shared click listener, then clicks the
        /// Url asset. The returned task completes when the SDK reports a custom click from this ad,
        /// and the callback clears the listener before completing it. Other ad types get an already
        /// completed task.
        /// </summary>
        public Task MainActionClickedAsync(IExternalAdTrackableEntity entity)
        {
            if (entity?.Ad?.AdType != AdType.Custom ||
                !(entity.Ad.PlatformAd is INativeCustomFormatAd ad))
            {
                return Task.CompletedTask;
            }

            var tcs = new TaskCompletionSource<object>();
            CustomAdClickListener.Instance.SetClickCallback(ad, assetId =>
            {
                CustomAdClickListener.Instance.ClearClickCallback();
                tcs.SetResult(true);
            });
            ad.PerformClick("Url");
            
            return tcs.Task;
        }

        void IPlatformAdsTracker.GAMSdkRecordedImpression(Ad ad)
        {
            base.GAMSdkRecordedImpression(ad);
        }
    }
}
