// Stand-in for MvvmCross (not served by NuGet here): the messenger contract.
namespace MvvmCross.Plugin.Messenger;

public interface IMvxMessenger
{
    MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
        where TMessage : MvxMessage;

    MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
        where TMessage : MvxMessage;

    MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
        where TMessage : MvxMessage;

    void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage;

    /// <summary>
    /// MvvmCross's contract also counts subscriptions and queries them by tag
    /// (CountSubscriptionsFor, HasSubscriptionsForTag); this stub declares neither.
    /// </summary>
    bool HasSubscriptionsFor<TMessage>() where TMessage : MvxMessage;

    void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;

    void Publish(MvxMessage message);
}
