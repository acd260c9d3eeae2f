/*
 * Implements an ExoPlayer load control whose buffering window grows as playback continues.
 * ShouldContinueLoading estimates played time from drops in buffered duration. It then moves the
 * minimum and maximum buffer bounds from their starting values toward the target values once
 * played time passes growAfter, taking growthDuration to get there. ShouldStartPlayback records
 * whether the player is rebuffering, which selects the starting minimum for later loading
 * decisions. The prepared, stopped and released callbacks reset all tracking state and trim the
 * allocator.
 */
using System;
using Android.Content;
using Android.Net;
using AndroidX.RecyclerView.Widget;
using Com.Google.Android.Exoplayer2;
using Com.Google.Android.Exoplayer2.Source;
using Com.Google.Android.Exoplayer2.Trackselection;
using Com.Google.Android.Exoplayer2.Upstream;

namespace RenvaRex.Droid.Controls.Medias.Helpers
{
    public class DynamicLoadControl : Java.Lang.Object, ILoadControl
    {
        private DefaultAllocator _allocator;
        public IAllocator Allocator => _allocator;
        private bool isLoading;
        private long _minBufferUs;
        private long _minRebufferUs;
        private long _minTargetBufferUs;
        private long _maxTargetBufferUs;
        private long _growAfterUs;
        private long _growthDurationUs;
        /// <summary>
        /// The maximum buffer starts 200 ms above the minimum, giving a narrow loading window until
        /// growth begins.
        /// </summary>
        private long _initialWindowUs = 200_000;
        private long _bufferForPlaybackUs;
        private long _bufferForPlaybackAfterRebufferUs;
        private long _lastBufferedDurationUs;
        private long _playedTimeUs;
        /// <summary>
        /// No back buffer is kept: its duration is zero and RetainBackBufferFromKeyframe returns
        /// false.
        /// </summary>
        public long BackBufferDurationUs => 0;
        private bool _didRebuffer;
        public const int INITIAL_ALLOCATION = 300;

        public DynamicLoadControl(DefaultAllocator allocator, int initialBufferMs, int growAfterMs, int growthDurationMs, int minTargetBufferMs, int maxTargetBufferMs, int bufferForPlaybackMs, int initialBufferAfterRebufferMs, int bufferForPlaybackAfterRebufferMs)
        {
            _allocator = allocator;
            _minTargetBufferUs = C.MsToUs(minTargetBufferMs);
            _maxTargetBufferUs = C.MsToUs(maxTargetBufferMs);
            _growAfterUs = C.MsToUs(growAfterMs);
            _growthDurationUs = C.MsToUs(growthDurationMs);
            _bufferForPlaybackUs = C.MsToUs(bufferForPlaybackMs);
            _bufferForPlaybackAfterRebufferUs = C.MsToUs(bufferForPlaybackAfterRebufferMs);
            // The minimum buffer is at least 500 ms and never below the playback start threshold.
            // For example, an initial buffer of 300 ms with a playback threshold of 1000 ms gives
            // 1000 ms.
            _minBufferUs = Math.Max(500_000, Math.Max(C.MsToUs(initialBufferMs), _bufferForPlaybackUs));
            _minRebufferUs = Math.Max(500_000, Math.Max(C.MsToUs(initialBufferAfterRebufferMs), _bufferForPlaybackAfterRebufferUs));
        }

        public void OnPrepared()
        {
            Reset();
        }

        public void OnReleased()
        {
            Reset();
        }

        public void OnStopped()
        {
            Reset();
        }

        public void OnTracksSelected(IRenderer[] renderers, TrackGroupArray trackGroups, TrackSelectionArray trackSelections)
        {
        }

        public bool RetainBackBufferFromKeyframe()
        {
            return false;
        }

        private void CalculatePlayedTime(long bufferedDurationUs)
        {
            if (bufferedDurationUs < _lastBufferedDurationUs)
            {
                // A shrinking buffered duration is counted as media played. For example, going
                // from 5 s to 4.2 s adds 0.8 s, while a growing buffer adds nothing.
                _playedTimeUs += _lastBufferedDurationUs - bufferedDurationUs;
            }
            _lastBufferedDurationUs = bufferedDurationUs;
        }

        public bool ShouldContinueLoading(long bufferedDurationUs, float playbackSpeed)
        {
            CalculatePlayedTime(bufferedDurationUs);
            var minBuffer = _didRebuffer ? _minRebufferUs : _minBufferUs;
            var maxBuffer = minBuffer + _initialWindowUs;

            if (_playedTimeUs > _growAfterUs)
            {
                // With growAfter 10 s, growthDuration 20 s and 20 s played, growth is 0.5; a
                // minimum of 1 s with a 5 s target becomes 3 s. Growth stops at 1, where the
                // bounds equal the target values.
                var growth = Math.Min((((double)_playedTimeUs - _growAfterUs) / _growthDurationUs), 1d);
                minBuffer = (long)((_minTargetBufferUs - minBuffer) * growth) + minBuffer;
                maxBuffer = (long)((_maxTargetBufferUs - maxBuffer) * growth) + maxBuffer;
            }

            // Between the two bounds the previous decision is kept, so loading runs from below the
            // minimum up to the maximum rather than toggling around one threshold.
            if (bufferedDurationUs < minBuffer)
            {
                isLoading = true;
            }
            else if (bufferedDurationUs >= maxBuffer)
            {
                isLoading = false;
            }

            return isLoading;
        }

        public bool ShouldStartPlayback(long bufferedDurationUs, float playbackSpeed, bool rebuffering)
        {
            _didRebuffer = rebuffering;
            // Converts buffered media time to playout time at the current speed; for example, 4 s
            // of media at 2x speed counts as about 2 s.
            bufferedDurationUs = Com.Google.Android.Exoplayer2.Util.Util.GetPlayoutDurationForMediaDuration(bufferedDurationUs, playbackSpeed);
            var start = rebuffering ? _bufferForPlaybackAfterRebufferUs : _bufferForPlaybackUs;
            // A zero or negative start threshold lets playback begin at once, whatever is
            // buffered.
            return start <= 0 || bufferedDurationUs >= start;
        }

        private void Reset()
        {
            _lastBufferedDurationUs = 0;
            _playedTimeUs = 0;
            _didRebuffer = false;
            isLoading = false;
            // The allocator is trimmed on every reset, after the loading state and counters are
            // cleared.
            _allocator.Trim();
        }
    }
}
