/*
 * Runs a loading-state callback with true only after a quiet delay, restarting the wait on each
 * trigger. Configure must be called first to supply the callback and the delay. Each
 * TriggerLoadingState call cancels any pending wait and starts a new one, and a shared lock guards
 * the token source and settings. Cancel and Dispose drop the pending wait, and the class never
 * calls the callback with false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Maps.Utils
{
    public class DebouncedLoadingState : IDebouncedLoadingState, IDisposable
    {
        private readonly object _lock = new object();
        private CancellationTokenSource _cts;
        private int _delayMilliseconds = 2000;
        private Action<bool> _setLoadingState;

        public void Configure(Action<bool> setLoadingState, int delayMilliseconds = 2000)
        {
            if (setLoadingState == null)
                throw new ArgumentNullException(nameof(setLoadingState));
            if (delayMilliseconds <= 0)
                throw new ArgumentException("Delay milliseconds must be greater than 0", nameof(delayMilliseconds));

            lock (_lock)
            {
                _setLoadingState = setLoadingState;
                _delayMilliseconds = delayMilliseconds;
            }
        }

        public void Cancel()
        {
            lock (_lock)
            {
                CancelCurrentTask();
            }
        }

        public void TriggerLoadingState()
        {
            if (_setLoadingState == null)
                throw new InvalidOperationException(
                    "DebouncedLoadingState must be configured before use. Call Configure() first.");

            lock (_lock)
            {
                // Cancel any existing task
                CancelCurrentTask();
                // Each trigger gets its own token source, so cancelling it stops only this wait.
                _cts = new CancellationTokenSource();
                var token = _cts.Token;
                // The delay is copied so a later Configure does not change a wait already started.
                var delayMilliseconds = _delayMilliseconds;

                // Create a task that completes after the delay
                Task.Run(async () =>
                {
                    try
                    {
                        // With a 2000 ms delay, triggers at 0 ms and 1500 ms cancel the first
                        // wait, and the callback runs at about 3500 ms.
                        await Task.Delay(delayMilliseconds, token);

                        // Only execute if not cancelled
                        if (!token.IsCancellationRequested)
                            _setLoadingState(true);
                    }
                    catch (OperationCanceledException)
                    {
                        // Task was cancelled, do nothing
                    }
                }, token);
            }
        }

        /// <summary>
        /// Callers must hold _lock, because this reads and replaces the shared token source.
        /// </summary>
        private void CancelCurrentTask()
        {
            if (_cts != null)
            {
                _cts.Cancel();
                _cts.Dispose();
                // Clearing the field makes repeated Cancel or Dispose calls do nothing.
                _cts = null;
            }
        }

        public void Dispose()
        {
            Cancel();
        }
    }
}
