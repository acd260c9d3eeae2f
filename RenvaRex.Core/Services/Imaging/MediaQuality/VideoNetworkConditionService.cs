/*
 * Turns player feedback into two outputs: whether low-quality renditions should be offered, and a
 * preferred initial peak bitrate. The feedback is waiting-to-play state, a keep-up prediction and
 * the advertised bitrate. SetIsWaitingToPlay and SetBitrateAndPrediction record the latest state,
 * then run Analyse, which adjusts the flags and a counter and logs the result. Low quality starts
 * included off Wi-Fi.
 */
namespace RenvaRex.Core.Services.Imaging.MediaQuality
{
    public class VideoNetworkConditionService : IVideoNetworkConditionService
    {
        #region Private Fields

        /// <summary>
        /// Bitrate thresholds that Analyse compares against the last advertised bitrate.
        /// </summary>
        private const int _lowerThreshold = 900000;
        private const int _middleThreshold = 1200000;
        private const int _higherThreshold = 2500000;

        public const int LOW_BITRATE = 200000;
        public const int OK_BITRATE = 1500000;
        private TimeSpan _loadingDeadzone = TimeSpan.FromSeconds(1);
        private INetworking _networking;
        private INativeLogging _nativeLogging;
        private ITDateTime _dateTimeService;

        private bool _isWaitingForTooLong;
        private bool _lastPlaybackLikelyToKeepUp;
        private double _lastAdvertisedBitrate;
        private DateTime? _lastStartWaitingTime;

        private int _shouldRemoveLowCount = 0;
        private bool _shouldStartPlayingAtWorst;
        private bool _canStartPlayingBestOfTheBest;

        #endregion Private Fields

        public bool ShouldIncludeLowQualityVideo { get; private set; } = true;

        /// <summary>
        /// Gives 200000 after a stall with a low bitrate, 0 once a keep-up report exceeded the
        /// higher threshold, and 1500000 otherwise.
        /// </summary>
        public double PreferredInitialPeakBitRate =>
            _shouldStartPlayingAtWorst
                ? LOW_BITRATE
                : (_canStartPlayingBestOfTheBest ? 0 : OK_BITRATE);

        public VideoNetworkConditionService(
            INativeLogging nativeLogging,
            INetworking networking,
            ITDateTime dateTimeService
        )
        {
            _networking = networking;
            _nativeLogging = nativeLogging;
            _dateTimeService = dateTimeService;
            ShouldIncludeLowQualityVideo = _networking.ConnectionType != Enums.ConnectionType.Wifi;
        }

        #region Public Methods

        public void SetIsWaitingToPlay(bool isWaiting)
        {
            // Ends any wait: the stall flag and start time are cleared before re-analysing, so
            // this Analyse does not count as a stall.
            if (isWaiting == false)
            {
                _isWaitingForTooLong = false;
                _lastStartWaitingTime = null;
                Analyse();
                return;
            }

            var now = _dateTimeService.Now;
            // On the first waiting call the start time is null, which makes the sum null and the
            // comparison false. Only calls at least 1 s after the start set the stall flag, so a
            // call at +0.5 s changes nothing and one at +1.2 s does.
            if ((_lastStartWaitingTime + _loadingDeadzone) <= now)
            {
                _isWaitingForTooLong = true;
                Analyse();
            }

            // The start time is kept from the first waiting call until a not-waiting call resets
            // it.
            if (_lastStartWaitingTime == null)
            {
                _lastStartWaitingTime = now;
            }
        }

        public void SetBitrateAndPrediction(
            bool? playbackLikelyToKeepUp,
            double advertisedBitrate
        )
        {
            // Non-positive bitrates are ignored, so the last positive value stays in effect.
            if (advertisedBitrate > 0)
            {
                _lastAdvertisedBitrate = advertisedBitrate;
            }

            // A null prediction leaves the previous prediction in place.
            if (playbackLikelyToKeepUp != null)
            {
                _lastPlaybackLikelyToKeepUp = playbackLikelyToKeepUp ?? true;
            }

            Analyse();
        }

        #endregion Public Methods

        #region Private Methods

        private void Analyse()
        {
            if (_isWaitingForTooLong)
            {
                // While stalled, a bitrate below 1200000 re-enables low quality and makes playback
                // start at the lowest rate. This is the only place ShouldIncludeLowQualityVideo is
                // set back to true after construction.
                if (_lastAdvertisedBitrate < _middleThreshold)
                {
                    ShouldIncludeLowQualityVideo = true;
                    _shouldStartPlayingAtWorst = true;
                }

                // While stalled, any bitrate below 2500000 withdraws permission to start at the
                // best rate.
                if ((_lastAdvertisedBitrate < _higherThreshold))
                {
                    _canStartPlayingBestOfTheBest = false;
                }
            }

            if (_lastPlaybackLikelyToKeepUp)
            {
                // Each keep-up report above 900000 counts toward dropping low quality and cancels
                // starting at the lowest rate.
                if (_lastAdvertisedBitrate > _lowerThreshold)
                {
                    _shouldStartPlayingAtWorst = false;
                    _shouldRemoveLowCount++;
                }

                if (_lastAdvertisedBitrate > _higherThreshold)
                {
                    _canStartPlayingBestOfTheBest = true;
                }
            }

            if (
                _isWaitingForTooLong
                || (_lastAdvertisedBitrate < _lowerThreshold && !_lastPlaybackLikelyToKeepUp)
            )
            {
                // A stall, or a bitrate below 900000 without a keep-up prediction, resets the
                // count. Because this runs after the increment, a stalled call that also reports
                // keep-up ends at 0.
                _shouldRemoveLowCount = 0;
            }

            // For example, four SetBitrateAndPrediction(true, 1000000) calls with no reset in
            // between bring the count to 4 and exclude low quality.
            if (_shouldRemoveLowCount >= 4)
            {
                ShouldIncludeLowQualityVideo = false;
            }

            // Logs on every Analyse call, whether or not any value changed.
            WriteLogs();
        }

        private void WriteLogs()
        {
            var msg =
                $"ShouldIncludeLowQualityVideo: {ShouldIncludeLowQualityVideo}; "
                + $"PreferredInitialPeakBitRate: {PreferredInitialPeakBitRate}; "
                + $"WaitingForTooLong: {_isWaitingForTooLong}; "
                + $"LikelyToKeepUp: {_lastPlaybackLikelyToKeepUp}; "
                + $"AdvertisedBitrate: {_lastAdvertisedBitrate}; "
                + $"Will Remove Low: {_shouldRemoveLowCount};";
            _nativeLogging.NativeInfo("VideoQuality", msg);
        }

        #endregion Private Methods
    }
}
