// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Transitions.TransitionManager; changes apply at once, nothing is animated.
using Android.Views;

namespace AndroidX.Transitions;

public class TransitionManager : Java.Lang.Object
{
    public static void BeginDelayedTransition(ViewGroup sceneRoot)
    {
    }

    public static void BeginDelayedTransition(ViewGroup sceneRoot, Transition transition)
    {
    }
}
