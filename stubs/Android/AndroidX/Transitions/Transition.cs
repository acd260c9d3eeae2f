// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Transitions.Transition (nothing is animated).
namespace AndroidX.Transitions;

public abstract class Transition : Java.Lang.Object
{
    public long Duration { get; private set; } = -1;

    public virtual Transition SetDuration(long duration)
    {
        Duration = duration;
        return this;
    }
}
