// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.RecyclerView.Widget.RecyclerView.State.
namespace AndroidX.RecyclerView.Widget;

public partial class RecyclerView
{
    public class State : Java.Lang.Object
    {
        public int ItemCount { get; set; }

        public bool IsPreLayout { get; set; }

        public bool WillRunPredictiveAnimations() => false;
    }
}
