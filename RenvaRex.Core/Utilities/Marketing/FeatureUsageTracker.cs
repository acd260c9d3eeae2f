using System.Collections.Generic;

namespace RenvaRex.Core.Utilities.Marketing
{
    /// <summary>
    /// Reports each use of a feature as a "feature_used" event naming the feature and its part.
    /// </summary>
    public class FeatureUsageTracker : IFeatureUsageTracker
    {
        public const string FeatureUsedEvent = "feature_used";

        private readonly IMarketingTracker _marketingTracker;

        public FeatureUsageTracker(IMarketingTracker marketingTracker)
        {
            _marketingTracker = marketingTracker;
        }

        public void Track(string mainFeature, string subFeature)
        {
            _marketingTracker.TrackEvent(FeatureUsedEvent, new Dictionary<string, object>
            {
                { "main_feature", mainFeature },
                { "sub_feature", subFeature }
            });
        }
    }
}
