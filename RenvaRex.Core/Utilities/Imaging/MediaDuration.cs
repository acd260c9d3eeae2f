/*
 * Holds a media length that is known up front, missing, or supplied later by a callback. A
 * callback-based instance starts as Pending, and its producer runs at most once, on the first read
 * of AsTimeSpan or AsPendingTimeSpanTask. The producer reports back through SetTime, which stores
 * the value and completes the pending task. If the producer throws, the task completes with the
 * stored value or zero.
 */
using RenvaRex.Core.Services;

namespace RenvaRex.Core.Utilities.Imaging
{
    public class MediaDuration
    {
        /// <summary>
        /// Zero and Unavailable build a new instance on every access, so UpdateIfNeeded on one
        /// caller's copy never affects another's.
        /// </summary>
        public static MediaDuration Zero => new MediaDuration(TimeSpan.Zero);
        public static MediaDuration Unavailable => new MediaDuration(TimeSpan.Zero, DurationType.Unavailable);

        TaskCompletionSource<TimeSpan> _taskCompletionSource;
        Action<Action<TimeSpan, DurationType>> _durationProducer;

        public DurationType Type { get; private set; }

        /// <summary>
        /// Reading InSeconds goes through AsTimeSpan, so it also starts the producer; a missing
        /// value reads as 0.
        /// </summary>
        public double InSeconds => AsTimeSpan?.TotalSeconds ?? 0;

        public double InMilliseconds => InSeconds * 1000;

        private TimeSpan? _duration;

        public TimeSpan? AsTimeSpan
        {
            get
            {
                EnsureDurationProducerIsCalled();
                return _duration;
            }
        }

        public Task<TimeSpan> AsPendingTimeSpanTask
        {
            get
            {
                EnsureDurationProducerIsCalled();
                // While a producer has not reported yet, the pending task is returned; once
                // SetTime has cleared the source, an already completed task for the stored value
                // is returned instead.
                return _taskCompletionSource?.Task ?? Task.FromResult(AsTimeSpan ?? TimeSpan.Zero);
            }
        }

        public enum DurationType
        {
            Pending,
            Valid,
            Unavailable
        }

        public MediaDuration(TimeSpan duration)
        {
            _duration = duration;
            Type = DurationType.Valid;
        }

        private MediaDuration(TimeSpan duration, DurationType type)
        {
            _duration = duration;
            Type = type;
        }

        /// <summary>
        /// A null argument leaves _duration null while Type is Valid, so AsTimeSpan returns null
        /// and InSeconds returns 0.
        /// </summary>
        public MediaDuration(double? inSeconds)
        {
            Type = DurationType.Valid;
            if (inSeconds != null)
                _duration = TimeSpan.FromSeconds(inSeconds.Value);
        }

        public MediaDuration(Action<Action<TimeSpan, DurationType>> secondsProducer)
        {
            Type = DurationType.Pending;
            _taskCompletionSource = new TaskCompletionSource<TimeSpan>();
            _durationProducer = secondsProducer;
        }

        /// <summary>
        /// For a Valid duration only a shorter value or a first value replaces it (10s then 8s
        /// gives 8s; 10s then 12s stays 10s); Pending or Unavailable accept any different value,
        /// without completing the pending task.
        /// </summary>
        public void UpdateIfNeeded(TimeSpan? duration)
        {
            if (duration == null || duration == _duration)
                return;

            if (Type == DurationType.Valid && _duration <= duration)
                return;

            _duration = duration;
            Type = DurationType.Valid;
        }

        private void SetTime(TimeSpan duration, DurationType type)
        {
            _duration = duration;
            Type = type;
            _taskCompletionSource?.TrySetResult(duration);
            _taskCompletionSource = null;
        }

        private void EnsureDurationProducerIsCalled()
        {
            try
            {
                // SetTime is passed as the callback, so the producer may report at once or later.
                _durationProducer?.Invoke(SetTime);
            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(ex);
                // Awaiters of the pending task get the stored value or zero instead of waiting
                // forever.
                _taskCompletionSource?.TrySetResult(_duration ?? TimeSpan.Zero);
                _taskCompletionSource = null;
            }
            finally
            {
                // Cleared in finally so the producer never runs a second time, even after it
                // throws.
                _durationProducer = null;
            }
        }

        public MediaDuration Clone()
        {
            return new MediaDuration(AsTimeSpan ?? TimeSpan.Zero);
        }
    }
}
