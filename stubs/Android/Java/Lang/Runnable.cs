// Stand-in for Mono.Android (no Android workload here): Java.Lang.Runnable, a runnable wrapping an action.

namespace Java.Lang;

public class Runnable : Object, IRunnable
{
    readonly Action _handler;

    public Runnable()
    {
    }

    public Runnable(Action handler)
    {
        _handler = handler;
    }

    public virtual void Run() => _handler?.Invoke();
}
