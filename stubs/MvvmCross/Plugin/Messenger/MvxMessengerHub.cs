// Stand-in for MvvmCross (not served by NuGet here): the messenger.
using MvvmCross.Base;

namespace MvvmCross.Plugin.Messenger;

/// <summary>
/// Delivers a published message to the subscribers of exactly its type. Subscribe delivers on
/// the publishing thread, SubscribeOnMainThread through the registered main-thread dispatcher
/// (inline without one) and SubscribeOnThreadPoolThread on a pool thread. A weak subscription
/// ends once its token is collected; a disposed token ends it at once.
/// </summary>
public class MvxMessengerHub : IMvxMessenger
{
    private enum Delivery
    {
        Publisher,
        MainThread,
        ThreadPool
    }

    private sealed class Subscription
    {
        public Guid Id;
        public Delivery Delivery;
        public Action<Delegate, MvxMessage> Invoke;
        public Delegate StrongAction;
        public WeakReference<Delegate> WeakAction;

        public Delegate Action => StrongAction ?? (WeakAction.TryGetTarget(out var action) ? action : null);
    }

    private readonly Dictionary<Type, List<Subscription>> _subscriptions = new Dictionary<Type, List<Subscription>>();

    /// <summary>
    /// The tag argument is ignored in this stub, while MvvmCross stores it with the subscription
    /// for its tag queries.
    /// </summary>
    public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
        where TMessage : MvxMessage
        => Add(deliveryAction, reference, Delivery.Publisher);

    public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
        where TMessage : MvxMessage
        => Add(deliveryAction, reference, Delivery.MainThread);

    public MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
        where TMessage : MvxMessage
        => Add(deliveryAction, reference, Delivery.ThreadPool);

    public void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage
    {
        if (mvxSubscriptionId != null)
        {
            Remove(typeof(TMessage), mvxSubscriptionId.Id);
        }
    }

    public bool HasSubscriptionsFor<TMessage>() where TMessage : MvxMessage
    {
        lock (_subscriptions)
        {
            return _subscriptions.TryGetValue(typeof(TMessage), out var list) && list.Any(s => s.Action != null);
        }
    }

    public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
    {
        // MvvmCross also logs a warning when TMessage is the bare MvxMessage before switching to
        // the runtime type; this stub switches silently.
        Publish(message, typeof(TMessage) == typeof(MvxMessage) ? message.GetType() : typeof(TMessage));
    }

    public void Publish(MvxMessage message)
    {
        Publish(message, message.GetType());
    }

    private void Publish(MvxMessage message, Type messageType)
    {
        if (message == null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        List<Subscription> subscriptions;
        lock (_subscriptions)
        {
            if (!_subscriptions.TryGetValue(messageType, out var list))
            {
                return;
            }

            list.RemoveAll(s => s.Action == null);
            subscriptions = list.ToList();
        }

        foreach (var subscription in subscriptions)
        {
            var action = subscription.Action;
            if (action == null)
            {
                continue;
            }

            Action deliver = () => subscription.Invoke(action, message);
            switch (subscription.Delivery)
            {
                case Delivery.MainThread:
                    IMvxMainThreadDispatcher dispatcher = null;
                    if (Mvx.IoCProvider?.TryResolve(out dispatcher) == true)
                    {
                        dispatcher.RequestMainThreadAction(deliver);
                    }
                    else
                    {
                        deliver();
                    }

                    break;
                case Delivery.ThreadPool:
                    Task.Run(deliver);
                    break;
                default:
                    deliver();
                    break;
            }
        }
    }

    private MvxSubscriptionToken Add<TMessage>(Action<TMessage> deliveryAction, MvxReference reference, Delivery delivery)
        where TMessage : MvxMessage
    {
        var messageType = typeof(TMessage);
        if (deliveryAction == null)
        {
            throw new ArgumentNullException(nameof(deliveryAction));
        }

        var subscription = new Subscription
        {
            Id = Guid.NewGuid(),
            Delivery = delivery,
            Invoke = (action, message) => ((Action<TMessage>)action)((TMessage)message),
            StrongAction = reference == MvxReference.Strong ? deliveryAction : null,
            WeakAction = reference == MvxReference.Weak ? new WeakReference<Delegate>(deliveryAction) : null
        };

        lock (_subscriptions)
        {
            if (!_subscriptions.TryGetValue(messageType, out var list))
            {
                _subscriptions[messageType] = list = new List<Subscription>();
            }

            // MvvmCross publishes an MvxSubscriberChangeMessage when a message type's subscriber
            // count changes; this stub publishes none, on subscribe or on removal.
            list.Add(subscription);
        }

        return new MvxSubscriptionToken(subscription.Id, () => Remove(messageType, subscription.Id), deliveryAction);
    }

    private void Remove(Type messageType, Guid id)
    {
        lock (_subscriptions)
        {
            if (_subscriptions.TryGetValue(messageType, out var list))
            {
                list.RemoveAll(s => s.Id == id);
            }
        }
    }
}
