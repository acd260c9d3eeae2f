/*
 * Schedules SynchronizationContext callbacks onto an Android Handler's looper thread. Send also
 * only queues the callback and returns before it runs.
 */
using System.Threading;
using Android.OS;

namespace RenvaRex.Droid.Utilities.Threading
{
    public class AndroidHandlerSyncronizationContext : SynchronizationContext
    {
        private readonly Handler _handlerContext;

        public AndroidHandlerSyncronizationContext(Handler handler)
        {
            _handlerContext = handler;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            // A zero delay puts the callback on the queue to run once the looper reaches it.
            _handlerContext.PostDelayed(() => { d.Invoke(state); }, 0);
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            _handlerContext.Post(() => { d.Invoke(state); });
        }
    }
}
