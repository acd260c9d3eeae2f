/*
 * Starts a background thread that runs an Android Looper and installs a handler-based
 * SynchronizationContext there. Callers can then queue actions onto it. A TaskCompletionSource
 * completes once the looper and handler exist. Posts made before that are chained to it. Dispose
 * marks the instance disposed and queues the looper's quit on the thread itself.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using RenvaRex.Core.Utilities.Threading;

namespace RenvaRex.Droid.Utilities.Threading
{
    public class AndroidNamedThread : INamedThread
    {
        private TaskCompletionSource<bool> _tcsInitializer = new TaskCompletionSource<bool>();
        private bool _isDisposed;
        private Thread _thread;
        private Looper _looper;
        private Handler _handler;

        /// <summary>
        /// A null looper or queue makes the comparison null != false, which is true. So the thread
        /// counts as idle before it initializes, after it is disposed, or when its queue is idle.
        /// </summary>
        public bool IsIdle => _isDisposed || _looper?.Queue?.IsIdle != false;

        public AndroidNamedThread(string name = null)
        {
            _thread = new Thread(() =>
            {
                Looper.Prepare();
                _looper = Looper.MyLooper();
                _handler = new Handler(_looper);
                // Awaits that resume on this thread continue through the handler, back on this
                // looper.
                SynchronizationContext.SetSynchronizationContext(new AndroidHandlerSyncronizationContext(_handler));
                // Signalled only after _handler is assigned, so Post never reaches a null handler
                // through the ready path.
                _tcsInitializer.TrySetResult(true);
                // Blocks this thread processing messages until the looper quits.
                Looper.Loop();
            });
            _thread.IsBackground = true;
            _thread.Priority = ThreadPriority.Lowest;
            _thread.Name = name ?? "RenvaRex Looper Thread";
            _thread.Start();
        }

        public void Dispose()
        {
            _isDisposed = true;
            _handler?.Post(() =>
            {
                // QuitSafely lets messages that are already due run first. Because it is queued
                // through the handler, earlier posted actions finish before the loop ends.
                _looper?.QuitSafely();
                _looper = null;
                _handler = null;
                _thread = null;
            });
        }

        public void Post(Action action)
        {
            if (_isDisposed)
                return;

            if (_tcsInitializer.Task.IsCompleted)
            {
                _handler.Post(action);
            }
            else
            {
                // The continuation runs after initialization completes and then queues the action
                // on the looper.
                _tcsInitializer.Task.ContinueWith(t => _handler.Post(action));
            }
        }
    }
}
