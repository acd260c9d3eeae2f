using System.Collections.Generic;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Services.Marketing;

namespace RenvaRex.Core.Utilities.Marketing
{
    /// <summary>
    /// The part of the platform ads trackers that needs no SDK: an impression that the Google Ad
    /// Manager SDK recorded itself is sent to the analytics service with the ad's unit, response
    /// and type.
    /// </summary>
    public abstract class BasePlatformAdsTracker
    {
        public const string GAMSdkImpressionEvent = "gam_sdk_impression";

        protected readonly IAnalyticsService _analyticsService;

        protected BasePlatformAdsTracker(IAnalyticsService analyticsService)
        {
            _analyticsService = analyticsService;
        }

        protected void GAMSdkRecordedImpression(Ad ad)
        {
            if (ad == null)
            {
                return;
            }

            _analyticsService.TrackEvent(GAMSdkImpressionEvent, new Dictionary<string, object>
            {
                { "ad_unit", ad.AdUnit },
                { "response_id", ad.ResponseId },
                { "ad_type", ad.AdType.ToString() }
            });
        }
    }
}
