// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Transitions.AutoTransition.
namespace AndroidX.Transitions;

public class AutoTransition : Transition
{
}
