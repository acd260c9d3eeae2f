// Stand-in for Mono.Android (no Android workload here): Android.Transitions.Transition.ITransitionListener.
using Android.Runtime;

namespace Android.Transitions;

public abstract partial class Transition
{
    public interface ITransitionListener : IJavaObject
    {
        void OnTransitionCancel(Transition transition);

        void OnTransitionEnd(Transition transition);

        void OnTransitionPause(Transition transition);

        void OnTransitionResume(Transition transition);

        void OnTransitionStart(Transition transition);
    }
}
