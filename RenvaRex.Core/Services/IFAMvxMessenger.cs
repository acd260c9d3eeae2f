using System;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Extends the MvvmCross messenger with async delivery.
    /// </summary>
    public interface IFAMvxMessenger : IMvxMessenger
    {
        void SetMasterCancellation(CancellationToken cancellationToken);

        Task PublishAsync<TMessage>(TMessage message) where TMessage : FAMvxMessageAsync;

        /// <summary>
        /// With deliverAsync false the message is delivered at once, as Publish(message) does; with it
        /// true the delivery runs on the thread pool and the call does not wait for it.
        /// </summary>
        void Publish<TMessage>(TMessage message, bool deliverAsync) where TMessage : MvxMessage;

        /// <summary>
        /// Weak is the default, as in MvvmCross, so the returned token must be kept alive or the
        /// subscription can be collected.
        /// </summary>
        MvxSubscriptionToken Subscribe<TMessage>(Func<TMessage, Task> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Func<TMessage, Task> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Func<TMessage, Task> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
    }
}
