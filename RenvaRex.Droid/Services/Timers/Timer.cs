/*
 * Wraps a system timer that raises an event and runs an async action at a fixed interval, either
 * on a pool thread or on the main thread. Start always tears down any previous timer and token
 * before creating new ones. Stop and Dispose share that teardown, so an instance can be started
 * again after stopping. The token given to the action is cancelled whenever the timer stops or
 * restarts.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Services.Timers;
using ITimer = RenvaRex.Core.Services.Timers.ITimer;
using MvvmCross;
using MvvmCross.Base;

namespace RenvaRex.Droid.Services.Timers
{
    public class Timer : ITimer
    {
        private System.Timers.Timer _timer;
        /// <summary>
        /// Resolved from the IoC container when the timer is constructed, so a dispatcher must be
        /// registered before any timer is created.
        /// </summary>
        private IMvxMainThreadDispatcher _dispatcher = Mvx.IoCProvider.Resolve<IMvxMainThreadDispatcher>();
        private CancellationTokenSource _tokenSource = new CancellationTokenSource();

        private bool _runOnMainThread;
        private TimerModes _timerMode;
        public bool IsRunning
        {
            get
            {
                // Running means a system timer exists, so a one-shot timer reports false once it
                // has fired.
                return _timer != null;
            }
        }

        public TimeSpan Interval { get; set; }
        public TimerModes Mode
        {
            get
            {
                return _timerMode;
            }
        }

        public Timer(TimerModes mode, bool runOnMainThread = false)
        {
            _timerMode = mode;
            _runOnMainThread = runOnMainThread;
        }

        public event EventHandler Elapsed;

        public Func<CancellationToken, Task> ElapsedAction { get; set; }

        private async void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // A single-shot timer is stopped before the handlers run, so a handler may call Start
            // again without being disposed afterwards; its action gets a new token, which a later
            // Stop or Start cancels.
            if (_timerMode == TimerModes.OneShot)
            {
                Stop();
                _tokenSource = new CancellationTokenSource();
            }

            if (_runOnMainThread)
            {
                _dispatcher.RequestMainThreadAction(async () =>
                {
                    Elapsed?.Invoke(this, null);

                    if (ElapsedAction != null)
                        await ElapsedAction.Invoke(_tokenSource.Token);
                });
            }
            else
            {
                Elapsed?.Invoke(this, null);

                if (ElapsedAction != null)
                    await ElapsedAction.Invoke(_tokenSource.Token);
            }
        }

        public void Dispose()
        {
            // The lock is re-entrant, so Start can call this while it already holds the lock.
            lock (this)
            {
                // Cancels the token already handed to any running action.
                _tokenSource.Cancel();

                if (_timer != null)
                {
                    _timer.Elapsed -= _timer_Elapsed;
                    _timer.Stop();
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }

        public void Reset()
        {
            // Same as Start: full teardown, then a new timer using the current Interval.
            Start();
        }

        public void Start()
        {
            lock (this)
            {
                Dispose();

                _tokenSource = new CancellationTokenSource();

                _timer = new System.Timers.Timer();
                // Interval is read only here, so changing it takes effect on the next Start. The
                // system timer rejects a zero TimeSpan.
                _timer.Interval = Interval.TotalMilliseconds;
                _timer.Start();
                _timer.Elapsed += _timer_Elapsed;
            }
        }

        public void Stop()
        {
            Dispose();
        }
    }
}
