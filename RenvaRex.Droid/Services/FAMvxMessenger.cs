using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core;
using RenvaRex.Core.Services;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Droid.Services
{
    /// <summary>
    /// The MvvmCross messenger with async subscribers. An async subscriber is started like any
    /// other one (on the publishing thread, the main thread or a pool thread) and a failure in it is
    /// logged. PublishAsync also waits for the async subscribers that were started while it
    /// published, which are those delivered on the publishing thread and, where the main thread
    /// runs them at once, those on the main thread; it stops waiting once the master cancellation
    /// is cancelled.
    /// </summary>
    public class FAMvxMessenger : MvxMessengerHub, IFAMvxMessenger
    {
        private readonly ConditionalWeakTable<FAMvxMessageAsync, List<Task>> _runningDeliveries = new ConditionalWeakTable<FAMvxMessageAsync, List<Task>>();
        private CancellationToken _masterCancellation;

        public void SetMasterCancellation(CancellationToken cancellationToken)
        {
            _masterCancellation = cancellationToken;
        }

        public async Task PublishAsync<TMessage>(TMessage message) where TMessage : FAMvxMessageAsync
        {
            var deliveries = new List<Task>();
            _runningDeliveries.AddOrUpdate(message, deliveries);
            try
            {
                Publish(message);

                Task[] started;
                lock (deliveries)
                {
                    started = deliveries.ToArray();
                }

                var cancellation = _masterCancellation;
                var all = Task.WhenAll(started);
                if (cancellation.CanBeCanceled)
                {
                    await Task.WhenAny(all, Task.Delay(Timeout.Infinite, cancellation)).ConfigureAwait(false);
                }
                else
                {
                    await all.ConfigureAwait(false);
                }
            }
            finally
            {
                _runningDeliveries.Remove(message);
            }
        }

        public void Publish<TMessage>(TMessage message, bool deliverAsync) where TMessage : MvxMessage
        {
            if (!deliverAsync)
            {
                Publish(message);
                return;
            }

            Task.Run(() => Publish(message));
        }

        public MvxSubscriptionToken Subscribe<TMessage>(Func<TMessage, Task> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
            => Subscribe(Wrap(deliveryAction), reference, tag);

        public MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Func<TMessage, Task> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
            => SubscribeOnThreadPoolThread(Wrap(deliveryAction), reference, tag);

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Func<TMessage, Task> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
            => SubscribeOnMainThread(Wrap(deliveryAction), reference, tag);

        /// <summary>
        /// The returned action is what the subscription keeps (and its token holds), so the async
        /// action lives as long as the subscription.
        /// </summary>
        private Action<TMessage> Wrap<TMessage>(Func<TMessage, Task> deliveryAction) where TMessage : MvxMessage
        {
            if (deliveryAction == null)
            {
                throw new ArgumentNullException(nameof(deliveryAction));
            }

            return message =>
            {
                var delivery = Deliver(deliveryAction, message);
                if (message is FAMvxMessageAsync asyncMessage && _runningDeliveries.TryGetValue(asyncMessage, out var deliveries))
                {
                    lock (deliveries)
                    {
                        deliveries.Add(delivery);
                    }
                }
            };
        }

        private static async Task Deliver<TMessage>(Func<TMessage, Task> deliveryAction, TMessage message)
        {
            try
            {
                await deliveryAction(message).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                RenvaRexLogger.Instance.Exception(e);
            }
        }
    }
}
