using RenvaRex.Core.Services.Memberships;

namespace RenvaRex.Core
{
    /// <summary>
    /// App-wide limits read where no service is injected.
    /// </summary>
    public static class Preferences
    {
        /// <summary>
        /// Longest video, in seconds, that the user's membership lets them post; null when no limit is known.
        /// </summary>
        public static int? MaxVideoDurationInSecs =>
            Mvx.IoCProvider != null
            && Mvx.IoCProvider.TryResolve<IMembershipLevelService>(out var membershipLevelService)
            && membershipLevelService.FeatureParameters?.MaxVideoDuration > TimeSpan.Zero
                ? (int)membershipLevelService.FeatureParameters.MaxVideoDuration.TotalSeconds
                : null;
    }
}
