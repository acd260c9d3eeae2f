// Stand-in for MvvmCross (not served by NuGet here): an event subscription that does not keep the subscriber alive.
using System.Reflection;

namespace MvvmCross.WeakSubscription;

/// <summary>
/// Attaches its own handler to the source's event and forwards to the subscriber's handler,
/// holding the subscriber only weakly. Once the subscriber is collected, the next event
/// detaches the subscription. Dispose detaches it at once.
/// </summary>
public class MvxWeakEventSubscription<TSource, TEventArgs> : IDisposable where TSource : class
{
    private readonly WeakReference _subscriberReference;
    private readonly MethodInfo _eventHandlerMethod;
    private readonly bool _isStaticHandler;
    private readonly WeakReference<TSource> _sourceReference;
    private readonly EventInfo _sourceEventInfo;
    private readonly Delegate _ourEventHandler;
    private bool _subscribed;

    public MvxWeakEventSubscription(TSource source, string sourceEventName, Delegate targetEventHandler)
        : this(source, typeof(TSource).GetEvent(sourceEventName) ?? source?.GetType().GetEvent(sourceEventName)
                       ?? throw new ArgumentException("Event " + sourceEventName + " not found on " + typeof(TSource).FullName), targetEventHandler)
    {
    }

    public MvxWeakEventSubscription(TSource source, EventInfo sourceEventInfo, Delegate targetEventHandler)
    {
        if (source == null)
        {
            throw new ArgumentNullException(nameof(source));
        }

        _sourceReference = new WeakReference<TSource>(source);
        _sourceEventInfo = sourceEventInfo;
        _eventHandlerMethod = targetEventHandler.GetMethodInfo();
        _isStaticHandler = targetEventHandler.Target == null;
        _subscriberReference = new WeakReference(targetEventHandler.Target);
        _ourEventHandler = Delegate.CreateDelegate(sourceEventInfo.EventHandlerType, this,
            typeof(MvxWeakEventSubscription<TSource, TEventArgs>).GetMethod(nameof(OnSourceEvent), BindingFlags.NonPublic | BindingFlags.Instance));
        sourceEventInfo.AddEventHandler(source, _ourEventHandler);
        _subscribed = true;
    }

    protected void OnSourceEvent(object sender, TEventArgs e)
    {
        var subscriber = _subscriberReference.Target;
        if (!_isStaticHandler && subscriber == null)
        {
            Dispose();
            return;
        }

        _eventHandlerMethod.Invoke(subscriber, new object[] { sender, e });
    }

    public void Dispose()
    {
        if (!_subscribed)
        {
            return;
        }

        _subscribed = false;
        if (_sourceReference.TryGetTarget(out var source))
        {
            _sourceEventInfo.RemoveEventHandler(source, _ourEventHandler);
        }
    }
}
