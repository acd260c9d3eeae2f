namespace RenvaRex.Core.Utilities
{
    /// <summary>
    /// The install referrer between the platform, which receives it, and the install report, which
    /// sends it once.
    /// </summary>
    public static class InstallReferrerSync
    {
        /// <summary>
        /// The referrer received and not sent yet; null when there is none.
        /// </summary>
        public static string PendingTrack { get; set; }

        /// <summary>
        /// True once the first install report has gone out; a referrer that comes later is sent on
        /// its own.
        /// </summary>
        public static bool TrackHasBeenSent { get; set; }
    }
}
