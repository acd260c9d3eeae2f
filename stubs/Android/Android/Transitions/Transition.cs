// Stand-in for Mono.Android (no Android workload here): Android.Transitions.Transition; no transitions run here.

namespace Android.Transitions;

public abstract partial class Transition : Java.Lang.Object
{
    public Transition RemoveListener(ITransitionListener listener) => this;
}
